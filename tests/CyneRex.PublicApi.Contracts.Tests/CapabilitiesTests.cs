/*
 * Checks CapabilitiesManifestBuilder.Build, which takes a host name, catalog operations, an
 * optional AuthContext and an optional product version. It returns a manifest with one
 * availability verdict per operation. A verdict reports the first failing check: not_implemented,
 * then tier_too_low, then missing_scope. With no auth, only unscoped T0 operations pass. Null
 * entries and repeated ids are filtered out, and the host's operation list follows catalog order.
 */
using CyneRex.PublicApi.Contracts.Authorization;
using CyneRex.PublicApi.Contracts.Capabilities;
using CyneRex.PublicApi.Contracts.Operations;

namespace CyneRex.PublicApi.Contracts.Tests;

public class CapabilitiesTests
{
    /// <summary>
    /// Builds a manifest for one catalog operation, asserts it holds exactly one entry, and returns
    /// that entry.
    /// </summary>
    private static CapabilityOperation Single(string operationId, AuthContext auth)
        => Assert.Single(CapabilitiesManifestBuilder.Build("host", new[] { OperationCatalog.Find(operationId) }, auth).Operations);

    [Fact]
    public void ManifestSaysWhetherTheKeyMayCallEachOperation()
    {
        var auth = new AuthContext { MaxTier = RiskTier.T3, GrantedScopes = new[] { "task:control" } };
        var manifest = CapabilitiesManifestBuilder.Build("zp", new[] { OperationCatalog.Find("task_start"), OperationCatalog.Find("task_get") }, auth, "7.1");

        Assert.Equal("zp", manifest.Host);
        Assert.Equal("7.1", manifest.ProductVersion);
        // The tier is reported as a number (T3 becomes 3), the method as an upper-case string and
        // the path as the full prefixed path.
        Assert.Equal(3, manifest.CurrentMaxTier);
        Assert.Equal(new[] { "task:control" }, manifest.CurrentScopes);
        CapabilityOperation start = manifest.Operations[0];
        Assert.Equal(("task_start", "POST", "/api/v1/tasks/{id}/start", 3, true, null),
            (start.OperationId, start.Method, start.Path, start.Tier, start.IsAvailable, start.UnavailableReason));
        // T3 covers task_get's tier, so the only failure is the scope this key lacks.
        Assert.Equal(("task_get", false, "missing_scope"),
            (manifest.Operations[1].OperationId, manifest.Operations[1].IsAvailable, manifest.Operations[1].UnavailableReason));
    }

    [Theory]
    [InlineData("confirmations_list", RiskTier.T3, "not_implemented")]
    [InlineData("task_start", RiskTier.T2, "tier_too_low")]
    [InlineData("task_start", RiskTier.T3, "missing_scope")]
    public void FirstFailingReasonIsReported(string operationId, RiskTier tier, string reason)
    {
        Assert.Equal(reason, Single(operationId, new AuthContext { MaxTier = tier }).UnavailableReason);
    }

    [Theory]
    [InlineData("task_stop", "tier_too_low")]
    [InlineData("task_get", "missing_scope")]
    [InlineData("ping", null)]
    public void WithoutAuthOnlyUnscopedT0IsAvailable(string operationId, string reason)
    {
        Assert.Equal(reason, Single(operationId, null).UnavailableReason);
    }

    [Fact]
    public void NullEntriesAndRepeatedIdsAreSkipped()
    {
        OperationDescriptor ping = OperationCatalog.Find("ping");
        // The null is dropped and the second ping is ignored, so the order of first appearance is
        // kept.
        var manifest = CapabilitiesManifestBuilder.Build("host", new[] { ping, null, OperationCatalog.Find("capabilities"), ping }, null);
        Assert.Equal(new[] { "ping", "capabilities" }, manifest.Operations.Select(o => o.OperationId));
    }

    [Fact]
    public void HostOperationsAreItsDomainAndCrossCuttingInCatalogOrder()
    {
        // The expected list is filtered in the catalog's own order, and sequence equality compares
        // that order too.
        var expected = OperationCatalog.All.Where(o => o.Domain == ApiDomain.ProjectMaker || o.Domain == ApiDomain.CrossCutting);
        Assert.Equal(expected, CapabilitiesManifestBuilder.ProjectMakerHostOperations);
        Assert.DoesNotContain(CapabilitiesManifestBuilder.ProjectMakerHostOperations, o => o.OperationId.StartsWith("task"));
    }
}
