/*
 * Pins the authorization rules of AuthContext, ApiScope and CategoryRiskMap: expiry against a
 * given instant, exact scope matching, tier checked before scope, and which scope names are known.
 * It also covers how CategoryRiskMap classifies an action into a risk tier and scope. Per-action
 * overrides are consulted before the category entry, and anything unmapped falls back to T1 with
 * no scope. A cross-check ties both maps to ApiScope, so every scope they hand out must be a known
 * one.
 */
using CyneRex.PublicApi.Contracts.Authorization;

namespace CyneRex.PublicApi.Contracts.Tests;

public class AuthorizationTests
{
    /// <summary>
    /// A fixed instant keeps the expiry checks deterministic; the tests compare one second before
    /// it and exactly at it.
    /// </summary>
    private static readonly DateTimeOffset Expiry = new(2026, 12, 14, 12, 0, 0, TimeSpan.Zero);

    [Fact]
    public void KeyAuthorizationDecidesExpiryScopeAndTier()
    {
        var auth = new AuthContext { MaxTier = RiskTier.T2, GrantedScopes = new[] { "task:control" }, ExpiresAt = Expiry };
        Assert.False(auth.IsExpired(Expiry.AddSeconds(-1)));
        Assert.True(auth.HasScope("task:control"));
        Assert.True(auth.Allows(RiskTier.T2, "task:control"));
        // T1 is within the T2 limit, so this false comes only from task:edit not being granted,
        // even though ApiScope knows that name.
        Assert.False(auth.Allows(RiskTier.T1, "task:edit"));
        Assert.True(ApiScope.IsKnown("task:edit"));
    }

    [Fact]
    public void ExpiryIsInclusiveAndNullNeverExpires()
    {
        // Expiry is inclusive, so the exact ExpiresAt instant already counts as expired; with no
        // ExpiresAt, not even DateTimeOffset.MaxValue expires.
        Assert.True(new AuthContext { ExpiresAt = Expiry }.IsExpired(Expiry));
        Assert.False(new AuthContext().IsExpired(DateTimeOffset.MaxValue));
    }

    /// <summary>
    /// Matching is exact: a scope that differs only in case, or one that is just a prefix of a
    /// granted scope, is refused.
    /// </summary>
    [Theory]
    [InlineData("task:read", true)]
    [InlineData("TASK:READ", false)]
    [InlineData("task", false)]
    [InlineData("", true)]
    public void ScopesMatchExactlyAndEmptyCountsAsGranted(string scope, bool granted)
    {
        Assert.Equal(granted, new AuthContext { GrantedScopes = new[] { "task:read" } }.HasScope(scope));
    }

    [Fact]
    public void TierIsCheckedBeforeScope()
    {
        var auth = new AuthContext { MaxTier = RiskTier.T1, GrantedScopes = new[] { "task:control" } };
        // The scope is granted, but requesting T2 under a T1 limit still fails; a null scope
        // passes once the tier fits.
        Assert.False(auth.Allows(RiskTier.T2, "task:control"));
        Assert.True(auth.Allows(RiskTier.T1, null));
    }

    [Theory]
    [InlineData("io:network", true)]
    [InlineData("Admin", false)]
    [InlineData(null, false)]
    public void IsKnownIsCaseSensitiveAndFalseForNull(string scope, bool known)
    {
        Assert.Equal(known, ApiScope.IsKnown(scope));
    }

    [Fact]
    public void ActionCategoryIsClassifiedByRisk()
    {
        // The category alone gives T3, while the File/Read override lowers it to T2 and keeps the
        // filesystem scope.
        Assert.Equal((RiskTier.T3, "io:filesystem"), Pair(CategoryRiskMap.Classify("File")));
        Assert.Equal((RiskTier.T2, "io:filesystem"), Pair(CategoryRiskMap.Classify("File", "Read")));
        Assert.True(CategoryRiskMap.IsDangerous("File"));
        Assert.Equal("File|Read", new ActionRef("File", "Read").ToString());
    }

    /// <summary>
    /// Projects a classification onto a tuple, so tier and scope compare in one assertion.
    /// </summary>
    private static (RiskTier, string) Pair(CategoryRiskMap.Classification c) => (c.Tier, c.Scope);

    /// <summary>
    /// Category and action lookups ignore case. An override can raise a tier (List/SaveToFile goes
    /// to T3) as well as lower one, and an action with no override takes its category's value.
    /// </summary>
    [Theory]
    [InlineData("file", null, RiskTier.T3, "io:filesystem")]
    [InlineData("FILE", "read", RiskTier.T2, "io:filesystem")]
    [InlineData("List", "SaveToFile", RiskTier.T3, "io:filesystem")]
    [InlineData("List", "Sort", RiskTier.T1, null)]
    [InlineData("Profile", "update", RiskTier.T1, null)]
    public void OverridesComeFirstAndFallBackToTheCategory(string category, string action, RiskTier tier, string scope)
    {
        Assert.Equal((tier, scope), Pair(CategoryRiskMap.Classify(category, action)));
    }

    /// <summary>
    /// Null, empty and these other names all give T1 with no scope, with or without an action.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("")]
    [InlineData("NoSuchCategory")]
    [InlineData("Macros")]
    [InlineData("Script")]
    [InlineData("Binary")]
    public void UnknownCategoriesGiveDefault(string category)
    {
        Assert.Equal((RiskTier.T1, null), Pair(CategoryRiskMap.Classify(category)));
        Assert.Equal((RiskTier.T1, null), Pair(CategoryRiskMap.Classify(category, "Read")));
    }

    [Fact]
    public void IsDangerousLooksAtTheCategoryOnly()
    {
        // Directory/GetFiles classifies at T2, yet IsDangerous("Directory") is true, because it
        // judges the category entry and not its overrides.
        Assert.Equal(RiskTier.T2, CategoryRiskMap.Classify("Directory", "GetFiles").Tier);
        Assert.True(CategoryRiskMap.IsDangerous("Directory"));
        Assert.False(CategoryRiskMap.IsDangerous("List"));
    }

    [Fact]
    public void EveryMappedScopeIsKnown()
    {
        // Takes scopes from both the category map and the override map, skipping entries that have
        // no scope.
        var scopes = CategoryRiskMap.All.Values.Concat(CategoryRiskMap.Overrides.Values).Select(c => c.Scope).Where(s => s != null);
        Assert.All(scopes, s => Assert.True(ApiScope.IsKnown(s), s));
    }

    /// <summary>
    /// ToString joins category and action with a bar, and returns the bare category when the action
    /// is null or empty.
    /// </summary>
    [Theory]
    [InlineData("net", "get", "net|get")]
    [InlineData("net", "", "net")]
    [InlineData("net", null, "net")]
    public void ActionRefJoinsWithBarAndDropsAnEmptyAction(string category, string action, string expected)
    {
        Assert.Equal(expected, new ActionRef(category, action).ToString());
    }
}
