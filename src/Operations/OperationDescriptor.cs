/*
 * Immutable description of one catalog operation: identity, domain, verb, path template, risk
 * tier, optional scope, deprecation data, success status, and the extra responses and query
 * parameters used to document it. Optional lists default to empty arrays. QueryParameter and
 * AdditionalResponse are small immutable value holders read when the OpenAPI document is built.
 */
using System;
using System.Collections.Generic;
using CyneRex.PublicApi.Contracts.Common;

namespace CyneRex.PublicApi.Contracts.Operations;

/// <summary>
/// One operation in the catalog: route, HTTP method and risk tier.
/// <see cref="IsImplemented"/> = false — the operation is listed but not served (reported as <c>not_implemented</c>).
/// <see cref="IsDeprecated"/> = true — the operation is marked deprecated, optionally with a <see cref="SunsetDate"/>.
/// </summary>
public sealed class OperationDescriptor
{
    public OperationDescriptor(
        string operationId,
        ApiDomain domain,
        HttpVerb method,
        string pathTemplate,
        Authorization.RiskTier tier,
        string? requiredScope,
        string description,
        bool isImplemented = true,
        bool isDeprecated = false,
        DateTimeOffset? sunsetDate = null,
        int successStatusCode = ApiStatus.Ok,
        IReadOnlyList<AdditionalResponse>? additionalResponses = null,
        IReadOnlyList<QueryParameter>? queryParameters = null)
    {
        OperationId = operationId;
        Domain = domain;
        Method = method;
        PathTemplate = pathTemplate;
        Tier = tier;
        RequiredScope = requiredScope;
        Description = description;
        IsImplemented = isImplemented;
        IsDeprecated = isDeprecated;
        SunsetDate = sunsetDate;
        SuccessStatusCode = successStatusCode;
        // Null lists become empty arrays, so both list properties are never null and can be
        // iterated without checks.
        AdditionalResponses = additionalResponses ?? Array.Empty<AdditionalResponse>();
        QueryParameters = queryParameters ?? Array.Empty<QueryParameter>();
    }

    public string OperationId { get; }
    public ApiDomain Domain { get; }
    public HttpVerb Method { get; }
    public string PathTemplate { get; }
    public Authorization.RiskTier Tier { get; }
    /// <summary>
    /// Null means no scope is needed. The capabilities builder and AuthContext.Allows then skip the
    /// scope check.
    /// </summary>
    public string? RequiredScope { get; }
    public string Description { get; }
    public bool IsImplemented { get; }
    public bool IsDeprecated { get; }
    public DateTimeOffset? SunsetDate { get; }
    /// <summary>
    /// Defaults to ApiStatus.Ok. When it equals ApiStatus.NoContent, the OpenAPI success response
    /// carries no content.
    /// </summary>
    public int SuccessStatusCode { get; }
    public IReadOnlyList<AdditionalResponse> AdditionalResponses { get; }
    public IReadOnlyList<QueryParameter> QueryParameters { get; }

    /// <summary>Full route path: every catalog path is prefixed with /api/v1.</summary>
    public string FullPath => Versioning.ApiVersion.BasePath + PathTemplate;
}

public sealed class QueryParameter
{
    public QueryParameter(string name, string type, string description)
    {
        Name = name;
        // Written as the JSON Schema type of the query parameter in the OpenAPI document.
        Type = type;
        Description = description;
    }
    public string Name { get; }
    public string Type { get; }
    public string Description { get; }
}

public sealed class AdditionalResponse
{
    public AdditionalResponse(int status, string errorCode, string description)
    {
        // Several entries sharing one status are merged into a single OpenAPI response
        // description.
        Status = status;
        ErrorCode = errorCode;
        Description = description;
    }
    public int Status { get; }
    public string ErrorCode { get; }
    public string Description { get; }
}
