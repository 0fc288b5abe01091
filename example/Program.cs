// How a server uses the contract: route a request, then ask the capabilities manifest whether a key
// may call the operation. With no arguments, prints the OpenAPI document.
using System.Text.Json;
using CyneRex.PublicApi.Contracts.Authorization;
using CyneRex.PublicApi.Contracts.Capabilities;
using CyneRex.PublicApi.Contracts.OpenApi;
using CyneRex.PublicApi.Contracts.Operations;

if (args.Length == 0)
{
    // Response schemas are keyed by operation id; an operation with no entry gets no body schema
    // in the document.
    var schemas = new Dictionary<string, OpenApiDocumentBuilder.OperationBodySchemas>
    {
        [OperationIds.Capabilities] = new() { Response = JsonSchemaMapper.ForType(typeof(CapabilitiesManifest)) },
        [OperationIds.AuthWhoami] = new() { Response = JsonSchemaMapper.ForType(typeof(WhoamiResponse)) },
    };
    Console.WriteLine(JsonSerializer.Serialize(OpenApiDocumentBuilder.Build(schemas), new JsonSerializerOptions { WriteIndented = true }));
    return 0;
}
// Exit codes: 2 for a usage error, 1 when no operation matches, 0 otherwise.
if (args.Length < 3)
{
    Console.Error.WriteLine("usage: METHOD PATH TIER [SCOPE...]   (TIER is T0..T3)");
    return 2;
}

// Enum.Parse throws on an unknown name, so a bad verb or tier ends the program with an exception
// rather than an exit code.
var method = Enum.Parse<HttpVerb>(args[0], ignoreCase: true);
var tier = Enum.Parse<RiskTier>(args[2], ignoreCase: true);
var matcher = new OperationRouteMatcher(OperationCatalog.All);
if (!matcher.TryMatch(method, args[1], out var op, out var pathParams))
{
    Console.WriteLine($"{args[0].ToUpperInvariant()} {args[1]} matches no operation");
    return 1;
}

Console.WriteLine($"operation: {op.OperationId} ({op.Method.ToString().ToUpperInvariant()} {op.FullPath})");
Console.WriteLine($"tier: {op.Tier}, scope: {op.RequiredScope ?? "none"}");
foreach (var param in pathParams) Console.WriteLine($"path parameter {param.Key} = {param.Value}");

// Every argument after the tier is treated as a granted scope.
var auth = new AuthContext { KeyId = "example", MaxTier = tier, GrantedScopes = args.Skip(3).ToArray() };
// A manifest built for one operation holds one entry, whose reason is the first failing check:
// not_implemented, tier_too_low or missing_scope.
CapabilityOperation capability = CapabilitiesManifestBuilder.Build("example", new[] { op }, auth).Operations[0];
Console.WriteLine(capability.IsAvailable
    ? "this key may call it"
    : $"this key may not call it: {capability.UnavailableReason}");
return 0;
