using BelvoNia.Model;
using Robotico.Result;
using Robotico.Result.Errors;

// Payload schema: define fields, then validate a document against them.
var schema = new PayloadSchema();
Print("define tenant", schema.TryDefine("tenant", PayloadFieldKind.Utf8String));
Print("define score", schema.TryDefine("score", PayloadFieldKind.Int64));
var document = new PayloadDocument(new Dictionary<string, PayloadValue>
{
    ["tenant"] = PayloadValue.Utf8String("acme"),
    ["score"] = PayloadValue.Int64(42),
});
Print("validate document", schema.TryValidateDocument(document));

// Payload filter: tenant = acme AND 10 <= score <= 50.
var filter = PayloadFilters.And(
    PayloadFilters.Eq("tenant", PayloadValue.Utf8String("acme")),
    PayloadFilters.Range("score", PayloadValue.Int64(10), PayloadValue.Int64(50)));
PrintValue("filter match", PayloadFilterEvaluator.TryMatch(filter, document, schema), m => m.ToString());

// Sparse lexical vector from a sentence: term frequencies.
PrintValue("sparse vector", SparseVector.TryFromText("The cat saw the other cat."),
    v => string.Join(", ", v.Terms.Select(t => $"{t.Term}={t.Weight}")) + $" (sum {v.WeightSum})");

// Tenant names: a valid one, then a blank one.
PrintValue("tenant 'acme'", TenantName.TryCreate("  acme "), n => $"'{n}'");
PrintValue("tenant ''", TenantName.TryCreate(" "), n => $"'{n}'");

static void Print(string label, Result result) =>
    Console.WriteLine(result.IsError(out var error) ? Failed(label, error) : $"{label}: ok");

static void PrintValue<T>(string label, Result<T> result, Func<T, string> show) =>
    Console.WriteLine(result.IsSuccess(out var value, out var error) ? $"{label}: {show(value)}" : Failed(label, error));

static string Failed(string label, Error error) => $"{label}: {error.Code} error: {error.Message}";
