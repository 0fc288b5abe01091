/*
 * Checks OperationCatalog and OperationRouteMatcher. The catalog holds one OperationDescriptor per
 * OperationIds constant and can be searched by id or by domain; it returns null for an unknown or
 * null id. The matcher is built from the catalog and turns a verb plus a request path into a
 * descriptor and decoded path parameters. The tests pin route precedence, query stripping,
 * percent-decoding inside one segment and case-insensitive parameter lookup, and require every
 * required scope to be a known one.
 */
using System.Reflection;
using CyneRex.PublicApi.Contracts.Authorization;
using CyneRex.PublicApi.Contracts.Operations;

namespace CyneRex.PublicApi.Contracts.Tests;

public class OperationsTests
{
    /// <summary>
    /// One matcher, built once from the whole catalog, is shared by all tests.
    /// </summary>
    private static readonly OperationRouteMatcher Matcher = new(OperationCatalog.All);

    [Fact]
    public void CatalogLookupGivesTheWholeDescriptor()
    {
        OperationDescriptor op = OperationCatalog.Find("task_start");
        Assert.Equal(ApiDomain.ZenvalorPoster, op.Domain);
        Assert.Equal(HttpVerb.Post, op.Method);
        // PathTemplate is relative, and FullPath adds the /api/v1 prefix.
        Assert.Equal("/tasks/{id}/start", op.PathTemplate);
        Assert.Equal("/api/v1/tasks/{id}/start", op.FullPath);
        Assert.Equal(RiskTier.T3, op.Tier);
        Assert.Equal("task:control", op.RequiredScope);
        Assert.Equal(200, op.SuccessStatusCode);
        Assert.Equal("not_found", Assert.Single(op.AdditionalResponses).ErrorCode);
        Assert.Equal(new[] { "skip", "take", "logLevel" },
            OperationCatalog.Find("logs_get").QueryParameters.Select(q => q.Name));
        Assert.Null(OperationCatalog.Find("no_such_operation"));
        Assert.Null(OperationCatalog.Find(null));
        // ForDomain keeps catalog order.
        Assert.Equal(new[] { "devices_list", "device_start", "device_get", "device_screen_get", "device_source_get", "device_apps_get" },
            OperationCatalog.ForDomain(ApiDomain.Android).Select(o => o.OperationId));
    }

    [Fact]
    public void RouteMatchGivesOperationAndDecodedParameters()
    {
        Assert.True(Matcher.TryMatch(HttpVerb.Post, "/api/v1/tasks/7/start", out var op, out var pathParams));
        Assert.Equal("task_start", op.OperationId);
        Assert.Equal("7", pathParams["id"]);
        Assert.False(Matcher.TryMatch(HttpVerb.Get, "/api/v1/nowhere", out op, out _));
        // On a failed match the operation comes back null.
        Assert.Null(op);
    }

    [Fact]
    public void EveryOperationIdConstantHasExactlyOneEntry()
    {
        // Reads every public static field of OperationIds and sorts both sides ordinally, so a
        // missing, extra or duplicated id breaks the equality.
        var constants = typeof(OperationIds).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (string)f.GetValue(null)).OrderBy(id => id, StringComparer.Ordinal);
        Assert.Equal(constants, OperationCatalog.All.Select(o => o.OperationId).OrderBy(id => id, StringComparer.Ordinal));
    }

    [Fact]
    public void EveryRequiredScopeIsKnown()
    {
        Assert.All(OperationCatalog.All.Where(o => o.RequiredScope != null), o => Assert.True(ApiScope.IsKnown(o.RequiredScope), o.OperationId));
    }

    [Fact]
    public void CombinedErrorListsReachTheirEntries()
    {
        OperationDescriptor save = OperationCatalog.Find("project_save");
        // project_save combines several error lists. Order is kept, and the two 409 entries stay
        // separate here; they are merged only in the OpenAPI description.
        Assert.Equal(new[] { "409 project_not_open", "404 not_found", "409 failed_precondition" },
            save.AdditionalResponses.Select(r => r.Status + " " + r.ErrorCode));
        OperationDescriptor delete = OperationCatalog.Find("task_delete");
        Assert.Equal(204, delete.SuccessStatusCode);
        Assert.Equal(new[] { "not_found", "task_scheduler_owned" }, delete.AdditionalResponses.Select(r => r.ErrorCode));
    }

    [Fact]
    public void EveryOperationMatchesAPathMadeFromItsOwnTemplate()
    {
        foreach (OperationDescriptor expected in OperationCatalog.All)
        {
            // Each {parameter} segment is replaced with a literal to make a concrete path. Every
            // operation must then resolve to itself, so no other template may shadow it.
            string path = string.Join("/", expected.FullPath.Split('/').Select(s => s.StartsWith("{") ? "v1x" : s));
            Assert.True(Matcher.TryMatch(expected.Method, path, out var op, out _), path);
            Assert.Equal(expected.OperationId, op.OperationId);
        }
    }

    /// <summary>
    /// The literal segment in sessions/events wins over the parameter of sessions/{id}, while any
    /// other value falls through to session_get.
    /// </summary>
    [Theory]
    [InlineData("/api/v1/sessions/events", "sessions_events")]
    [InlineData("/api/v1/sessions/x1", "session_get")]
    public void StaticSegmentsWinOverParameters(string path, string operationId)
    {
        Assert.True(Matcher.TryMatch(HttpVerb.Get, path, out var op, out _));
        Assert.Equal(operationId, op.OperationId);
    }

    [Theory]
    [InlineData(HttpVerb.Delete, "/api/v1/ping")]
    [InlineData(HttpVerb.Get, "/api/v1/tasks/7/state/extra")]
    [InlineData(HttpVerb.Get, "")]
    public void NoMatchGivesFalse(HttpVerb method, string path)
    {
        Assert.False(Matcher.TryMatch(method, path, out _, out var pathParams));
        Assert.Empty(pathParams);
    }

    [Fact]
    public void QueryIsDroppedAndEncodedSlashStaysInOneValue()
    {
        // The query string is dropped before matching, and %2F is decoded after splitting, so a/b
        // stays one value. Looking it up as NAME shows parameter names ignore case.
        Assert.True(Matcher.TryMatch(HttpVerb.Get, "/api/v1/projects/current/variables/a%2Fb/value?x=1/2", out var op, out var pathParams));
        Assert.Equal("variable_value_get", op.OperationId);
        Assert.Equal("a/b", pathParams["NAME"]);
    }
}
