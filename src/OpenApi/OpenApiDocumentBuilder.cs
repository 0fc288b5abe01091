/*
 * Assembles an OpenAPI 3.0.3 document as nested dictionaries from every catalog operation. Build
 * groups operations by full path, adds one entry per HTTP verb, and looks up optional request and
 * response schemas by operation id. BuildOperation turns one descriptor into an operation object
 * with tags, tier, scope, deprecation, parameters and responses. Security is declared once for the
 * whole document and cleared only for ping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CyneRex.PublicApi.Contracts.Common;
using CyneRex.PublicApi.Contracts.Operations;

namespace CyneRex.PublicApi.Contracts.OpenApi;

/// <summary>
/// Сборка OpenAPI 3.0.3 документа из OperationCatalog (источник истины — каталог операций).
/// Request/Response-схемы операций подставляются через OperationBodySchemas.
/// </summary>
public static class OpenApiDocumentBuilder
{
    /// <summary>
    /// One name is used both in the global security requirement and in securitySchemes. Both must
    /// match for the requirement to resolve.
    /// </summary>
    public const string SecuritySchemeName = "ApiKey";

    /// <summary>Request/Response-схемы тела операции.</summary>
    public sealed class OperationBodySchemas
    {
        /// <summary>
        /// A null Request leaves the operation without a requestBody. A null Response leaves the
        /// success response without content.
        /// </summary>
        public Dictionary<string, object?>? Request { get; set; }
        public Dictionary<string, object?>? Response { get; set; }
    }

    /// <summary>Документ без схем тел запросов и ответов.</summary>
    public static Dictionary<string, object?> Build()
    {
        return Build(null);
    }

    public static Dictionary<string, object?> Build(IReadOnlyDictionary<string, OperationBodySchemas>? schemas)
    {
        var paths = new Dictionary<string, object?>();
        // Catalog order is kept. Two operations with the same path and verb write the same key, so
        // the later one stays.
        foreach (OperationDescriptor op in OperationCatalog.All)
        {
            // Operations sharing a path share one path item, e.g. GET and DELETE on the same
            // route.
            if (!paths.TryGetValue(op.FullPath, out object? pathItemObj))
            {
                pathItemObj = new Dictionary<string, object?>();
                paths[op.FullPath] = pathItemObj;
            }
            var pathItem = (Dictionary<string, object?>)pathItemObj!;
            OperationBodySchemas? opSchemas = null;
            // An id missing from the schemas leaves opSchemas null, so that operation has no body
            // schemas.
            if (schemas != null) schemas.TryGetValue(op.OperationId, out opSchemas);
            // Path items key operations by lower-case verb names such as get or post.
            pathItem[op.Method.ToString().ToLowerInvariant()] = BuildOperation(op, opSchemas);
        }

        return new Dictionary<string, object?>
        {
            ["openapi"] = "3.0.3",
            ["info"] = new Dictionary<string, object?>
            {
                ["title"] = "CyneRex PublicApi",
                ["version"] = Versioning.ApiVersion.ContractVersion,
                ["description"] = "Versioned, transport-neutral control plane for ProjectMaker and ZennoPoster."
            },
            ["servers"] = new List<object?>
            {
                new Dictionary<string, object?>
                {
                    // {port} is an OpenAPI server variable, filled from the variables block below
                    // with 5299 as default.
                    ["url"] = "http://localhost:{port}",
                    ["variables"] = new Dictionary<string, object?>
                    {
                        ["port"] = new Dictionary<string, object?>
                        {
                            ["default"] = "5299",
                            ["description"] = "5299 = ProjectMaker, 5300 = ZennoPoster Core"
                        }
                    }
                }
            },
            // Global requirement: /ping open with per operation override security: [].
            ["security"] = new List<object?>
            {
                new Dictionary<string, object?> { [SecuritySchemeName] = new List<object?>() }
            },
            ["paths"] = paths,
            ["components"] = new Dictionary<string, object?>
            {
                ["securitySchemes"] = new Dictionary<string, object?>
                {
                    [SecuritySchemeName] = new Dictionary<string, object?>
                    {
                        ["type"] = "http",
                        ["scheme"] = "bearer",
                        ["description"] = "Opaque ApiKey: Authorization: Bearer <api-key>"
                    }
                }
            }
        };
    }

    internal static Dictionary<string, object?> BuildOperation(OperationDescriptor op, OperationBodySchemas? schemas = null)
    {
        var operation = new Dictionary<string, object?>
        {
            ["operationId"] = op.OperationId,
            ["summary"] = op.Description,
            ["tags"] = new List<object?> { op.Domain.ToString() },
            ["x-risk-tier"] = (int)op.Tier,
            ["x-implemented"] = op.IsImplemented
        };

        // Operations without a scope get no x-required-scope key at all.
        if (op.RequiredScope != null) operation["x-required-scope"] = op.RequiredScope;
        if (op.IsDeprecated)
        {
            operation["deprecated"] = true;
            // Extension, not official OpenAPI: until when the operation remains available in the catalog.
            if (op.SunsetDate.HasValue)
                operation["x-sunset-date"] = op.SunsetDate.Value.UtcDateTime.ToString("R", CultureInfo.InvariantCulture);
        }

        // Only ping passes without Authorization: the remaining operations inherit security at the document level
        // and cannot accidentally lose authorization in the OpenAPI catalog.
        if (op.OperationId == OperationIds.Ping)
            operation["security"] = new List<object?>();

        // Path parameters come from the template, in their order of appearance, and query
        // parameters follow them. Every query parameter is optional.
        var parameters = BuildPathParameters(op.PathTemplate);
        foreach (QueryParameter q in op.QueryParameters)
        {
            parameters.Add(new Dictionary<string, object?>
            {
                ["name"] = q.Name,
                ["in"] = "query",
                ["required"] = false,
                ["description"] = q.Description,
                ["schema"] = new Dictionary<string, object?> { ["type"] = q.Type }
            });
        }
        // The parameters key is omitted when there are none.
        if (parameters.Count > 0) operation["parameters"] = parameters;

        if (schemas?.Request != null)
        {
            operation["requestBody"] = new Dictionary<string, object?>
            {
                ["content"] = new Dictionary<string, object?>
                {
                    ["application/json"] = new Dictionary<string, object?>
                    {
                        ["schema"] = schemas.Request
                    }
                }
            };
        }

        // Responses are always present because OpenAPI requires them on each operation.
        operation["responses"] = BuildResponses(op, schemas?.Response);
        return operation;
    }

    /// <summary>
    /// Scans left to right for brace pairs. For example, "/projects/{id}/tasks/{taskId}" yields id
    /// then taskId, both as required strings. An opening brace without a closing one ends the scan.
    /// </summary>
    private static List<object?> BuildPathParameters(string pathTemplate)
    {
        var parameters = new List<object?>();
        int index = 0;
        while (index < pathTemplate.Length)
        {
            int open = pathTemplate.IndexOf('{', index);
            if (open < 0) break;
            int close = pathTemplate.IndexOf('}', open + 1);
            if (close < 0) break;
            string name = pathTemplate.Substring(open + 1, close - open - 1);
            parameters.Add(new Dictionary<string, object?>
            {
                ["name"] = name,
                ["in"] = "path",
                ["required"] = true,
                ["schema"] = new Dictionary<string, object?> { ["type"] = "string" }
            });
            index = close + 1;
        }
        return parameters;
    }

    private static Dictionary<string, object?> BuildResponses(OperationDescriptor op, Dictionary<string, object?>? responseSchema)
    {
        var success = new Dictionary<string, object?>
        {
            ["description"] = SuccessDescription(op.SuccessStatusCode)
        };
        // A 204 success never gets content, even when a response schema is supplied.
        if (responseSchema != null && op.SuccessStatusCode != ApiStatus.NoContent)
        {
            success["content"] = new Dictionary<string, object?>
            {
                ["application/json"] = new Dictionary<string, object?> { ["schema"] = responseSchema }
            };
        }

        // Every operation has its success status, 400 and 500. 401 is added except for ping, and
        // 403 when a scope or a tier above T0 applies.
        var responses = new Dictionary<string, object?>
        {
            [op.SuccessStatusCode.ToString(CultureInfo.InvariantCulture)] = success,
            ["400"] = new Dictionary<string, object?> { ["description"] = "Bad request" }
        };
        if (op.OperationId != OperationIds.Ping)
            responses["401"] = new Dictionary<string, object?> { ["description"] = "Missing or invalid key" };
        if (op.RequiredScope != null || op.Tier > Authorization.RiskTier.T0)
            responses["403"] = new Dictionary<string, object?> { ["description"] = "Missing scope or tier exceeded" };
        // Additional responses that share a status are joined into one description, one per line.
        var extraDescriptions = new Dictionary<int, string>();
        foreach (AdditionalResponse extra in op.AdditionalResponses)
        {
            string description = extra.ErrorCode + ": " + extra.Description;
            // Example: two extras on 409 with codes a and b produce the description "a: ..."
            // followed by a newline and "b: ...".
            if (extraDescriptions.TryGetValue(extra.Status, out string? earlier)) description = earlier + "\n" + description;
            extraDescriptions[extra.Status] = description;
            // An extra whose status equals the success code or 400, 401 or 403 replaces that
            // entry.
            responses[extra.Status.ToString(CultureInfo.InvariantCulture)] = new Dictionary<string, object?>
            {
                ["description"] = description
            };
        }
        // Written last, so an additional response with status 500 is overwritten by this generic
        // one.
        responses["500"] = new Dictionary<string, object?> { ["description"] = "Internal error" };
        return responses;
    }

    /// <summary>
    /// Any status other than Created or NoContent is described as OK.
    /// </summary>
    private static string SuccessDescription(int statusCode)
    {
        switch (statusCode)
        {
            case ApiStatus.Created: return "Created";
            case ApiStatus.NoContent: return "No Content";
            default: return "OK";
        }
    }
}
