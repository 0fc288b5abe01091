/*
 * Snake_case codes for why a capability is unavailable: unimplemented, low tier, missing scope.
 */
namespace CyneRex.PublicApi.Contracts.Capabilities;

public static class CapabilityUnavailableReasons
{
    public const string NotImplemented = "not_implemented";
    public const string TierTooLow = "tier_too_low";
    public const string MissingScope = "missing_scope";
}
