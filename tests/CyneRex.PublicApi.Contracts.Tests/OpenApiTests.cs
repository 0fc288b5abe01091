/*
 * Exercises OpenApiDocumentBuilder.Build and JsonSchemaMapper.ForType. The builder returns an
 * OpenAPI 3.0.3 document as nested Dictionary<string, object> and List<object> values, with one
 * path item per distinct catalog path. Request and response schemas supplied by the caller, keyed
 * by operation id, are inserted by reference. Security, the 401 and 403 responses, parameter
 * order, 204 handling and extra error responses all follow from each OperationDescriptor. The
 * mapper turns CLR types into schema dictionaries with camel-cased names, a required list for
 * non-nullable value types, enums listed by name and recursion cut at self references.
 */
using System.Collections;
using CyneRex.PublicApi.Contracts.Authorization;
using CyneRex.PublicApi.Contracts.Capabilities;
using CyneRex.PublicApi.Contracts.Common;
using CyneRex.PublicApi.Contracts.OpenApi;
using CyneRex.PublicApi.Contracts.Operations;
using Schemas = CyneRex.PublicApi.Contracts.OpenApi.OpenApiDocumentBuilder.OperationBodySchemas;

namespace CyneRex.PublicApi.Contracts.Tests;

public class OpenApiTests
{
    /// <summary>
    /// Every level must be cast, because the builder produces untyped dictionaries; an unexpected
    /// shape fails the test with an InvalidCastException.
    /// </summary>
    private static Dictionary<string, object> D(object value) => (Dictionary<string, object>)value;

    private static Dictionary<string, object> Operation(Dictionary<string, object> document, string path, string method)
        => D(D(D(document["paths"])[path])[method]);

    private static Dictionary<string, object> Responses(Dictionary<string, object> document, string path, string method)
        => D(Operation(document, path, method)["responses"]);

    [Fact]
    public void DocumentDescribesTheCatalogWithHandedInSchemas()
    {
        var manifest = JsonSchemaMapper.ForType(typeof(CapabilitiesManifest));
        // Assert.Same below proves the builder stores this exact schema instance under the
        // operation's 200 response.
        var document = OpenApiDocumentBuilder.Build(new Dictionary<string, Schemas> { ["capabilities"] = new() { Response = manifest } });

        Assert.Equal("3.0.3", document["openapi"]);
        // The count of path items equals the number of distinct full paths, so operations that
        // share a path add no extra entries.
        Assert.Equal(OperationCatalog.All.Select(o => o.FullPath).Distinct().Count(), D(document["paths"]).Count);
        var success = D(Responses(document, "/api/v1/capabilities", "get")["200"]);
        Assert.Same(manifest, D(D(success["content"])["application/json"])["schema"]);
        Assert.Equal("capabilities", Operation(document, "/api/v1/capabilities", "get")["operationId"]);
    }

    [Fact]
    public void MethodsOfOnePathShareOnePathItem()
    {
        var pathItem = D(D(OpenApiDocumentBuilder.Build()["paths"])["/api/v1/tasks/{id}"]);
        // Method keys are lower case, and /tasks/{id} holds both get and delete in one item.
        Assert.Equal(new[] { "delete", "get" }, pathItem.Keys.OrderBy(k => k));
    }

    [Fact]
    public void OnlyPingIsOpenAndHasNo401()
    {
        var document = OpenApiDocumentBuilder.Build();
        foreach (OperationDescriptor op in OperationCatalog.All)
        {
            var operation = Operation(document, op.FullPath, op.Method.ToString().ToLowerInvariant());
            bool ping = op.OperationId == "ping";
            // Only ping has a security key, and it is an empty list; every other operation lists
            // 401. A 403 appears exactly when the operation needs a scope or a tier above T0.
            Assert.Equal(ping, operation.ContainsKey("security"));
            Assert.Equal(!ping, D(operation["responses"]).ContainsKey("401"));
            Assert.Equal(op.RequiredScope != null || op.Tier > RiskTier.T0, D(operation["responses"]).ContainsKey("403"));
        }
        Assert.Empty((IList)Operation(document, "/api/v1/ping", "get")["security"]);
    }

    [Fact]
    public void PathParametersComeBeforeQueryParameters()
    {
        var parameters = (List<object>)Operation(OpenApiDocumentBuilder.Build(), "/api/v1/projects/current/lists/{name}/items", "get")["parameters"];
        // Path parameters come first, then query parameters in catalog order; each entry carries
        // name and in.
        Assert.Equal(new[] { "name:path", "skip:query", "take:query" }, parameters.Select(p => D(p)["name"] + ":" + D(p)["in"]));
    }

    [Fact]
    public void HandedInSchemasBecomeBodiesExceptOnNoContent()
    {
        var request = JsonSchemaMapper.ForType(typeof(InputBase));
        var response = JsonSchemaMapper.ForType(typeof(BatchResult));
        var document = OpenApiDocumentBuilder.Build(new Dictionary<string, Schemas>
        {
            ["task_create"] = new() { Request = request, Response = response },
            ["task_delete"] = new() { Response = response },
        });

        var create = Operation(document, "/api/v1/tasks", "post");
        // A supplied request schema lands under requestBody. A 204 success stays "No Content" with
        // no content even when a response schema was given, and an operation with no entry gets
        // neither a requestBody nor response content.
        Assert.Same(request, D(D(D(create["requestBody"])["content"])["application/json"])["schema"]);
        Assert.True(D(D(create["responses"])["200"]).ContainsKey("content"));

        var deleted = D(Responses(document, "/api/v1/tasks/{id}", "delete")["204"]);
        Assert.Equal("No Content", deleted["description"]);
        Assert.False(deleted.ContainsKey("content"));

        var list = Operation(document, "/api/v1/tasks", "get");
        Assert.False(list.ContainsKey("requestBody"));
        Assert.False(D(D(list["responses"])["200"]).ContainsKey("content"));
    }

    [Fact]
    public void AdditionalResponseIsDescribedAsCodeAndDescription()
    {
        var conflict = D(Responses(OpenApiDocumentBuilder.Build(), "/api/v1/tasks/{id}", "delete")["409"]);
        // Each additional response becomes a description of the form "code: text". Responses that
        // share a status, such as project_save's two 409s, are joined by a newline into one entry.
        Assert.Equal("task_scheduler_owned: The task is owned by a scheduler job and cannot be deleted directly.", conflict["description"]);

        var shared = (string)D(Responses(OpenApiDocumentBuilder.Build(), "/api/v1/projects/current/save", "post")["409"])["description"];
        Assert.StartsWith("project_not_open: ", shared);
        Assert.Contains("\nfailed_precondition: ", shared);
    }

    /// <summary>
    /// Small nested type used to check nested object schemas and the description callback.
    /// </summary>
    public class Leaf
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Covers the mapper's special cases: a RouteManaged property, value and nullable types, a self
    /// reference, one type used twice, a typed dictionary and a Hashtable; members inherited from
    /// ResultBase are left out.
    /// </summary>
    public class Node : ResultBase
    {
        [RouteManaged] public string Id { get; set; }
        public int Count { get; set; }
        public int? Maybe { get; set; }
        public Node Next { get; set; }
        public Leaf First { get; set; }
        public Leaf Second { get; set; }
        public Dictionary<string, int> Map { get; set; }
        public Hashtable Bag { get; set; }
    }

    [Fact]
    public void SchemaOfAContractType()
    {
        var schema = JsonSchemaMapper.ForType(typeof(WhoamiResponse));
        Assert.Equal("object", schema["type"]);
        var properties = D(schema["properties"]);
        // Properties keep declaration order and are camel-cased, and only maxTier is listed as
        // required.
        Assert.Equal(new[] { "keyId", "label", "maxTier", "scopes", "expiresAt" }, properties.Keys);
        Assert.Equal("string", D(D(properties["scopes"])["items"])["type"]);
        Assert.Equal("date-time", D(properties["expiresAt"])["format"]);
        Assert.Equal(new object[] { "maxTier" }, (List<object>)schema["required"]);
    }

    [Theory]
    [InlineData(typeof(string), "string", null)]
    [InlineData(typeof(long), "integer", null)]
    [InlineData(typeof(int?), "integer", null)]
    [InlineData(typeof(decimal), "number", null)]
    [InlineData(typeof(bool), "boolean", null)]
    [InlineData(typeof(DateTime), "string", "date-time")]
    [InlineData(typeof(Guid), "string", "uuid")]
    public void PrimitivesMapToTypeAndFormat(Type type, string expectedType, string format)
    {
        var schema = JsonSchemaMapper.ForType(type);
        Assert.Equal(expectedType, schema["type"]);
        Assert.Equal(format, schema.GetValueOrDefault("format"));
        Assert.False(schema.ContainsKey("items"));
    }

    [Fact]
    public void EnumsAreListedByName()
    {
        var schema = JsonSchemaMapper.ForType(typeof(RiskTier));
        Assert.Equal("string", schema["type"]);
        // Enum values appear as strings by name in declaration order, not as numbers.
        Assert.Equal(new object[] { "T0", "T1", "T2", "T3" }, (List<object>)schema["enum"]);
    }

    [Fact]
    public void ObjectSchemaLeavesOutBaseAndRouteManagedAndRequiresValueTypes()
    {
        var schema = JsonSchemaMapper.ForType(typeof(Node));
        var properties = D(schema["properties"]);
        // Id is missing because it is RouteManaged, and inherited members are missing too; only
        // count, a non-nullable value type, is required.
        Assert.Equal(new[] { "count", "maybe", "next", "first", "second", "map", "bag" }, properties.Keys);
        Assert.Equal(new object[] { "count" }, (List<object>)schema["required"]);

        // The self reference Next is cut to a bare object schema, which stops the recursion. Leaf,
        // used twice, is expanded fully both times.
        Assert.Equal(new Dictionary<string, object> { ["type"] = "object" }, D(properties["next"]));
        Assert.Equal("string", D(D(D(properties["first"])["properties"])["name"])["type"]);
        Assert.Equal("string", D(D(D(properties["second"])["properties"])["name"])["type"]);

        Assert.Equal("object", D(properties["map"])["type"]);
        // A typed dictionary becomes an object whose additionalProperties holds the value schema.
        // A Hashtable gets additionalProperties true and no items, even though it is enumerable.
        Assert.Equal("integer", D(D(properties["map"])["additionalProperties"])["type"]);
        Assert.Equal(true, D(properties["bag"])["additionalProperties"]);
        Assert.False(D(properties["bag"]).ContainsKey("items"));
    }

    [Fact]
    public void DescribeCallbackAddsDescriptions()
    {
        // The callback receives each property, and whatever it returns becomes that property's
        // description.
        var schema = JsonSchemaMapper.ForType(typeof(Leaf), p => "about " + p.Name);
        Assert.Equal("about Name", D(D(schema["properties"])["name"])["description"]);
    }
}
