/*
 * Data shapes of the capabilities response: host and version details, the key's current scopes and
 * tier, and one entry per operation saying whether the key can call it and, if not, why.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Capabilities;

/// <summary>Описание возможностей хоста для текущего ключа.</summary>
public class CapabilitiesManifest
{
    public string Host { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public string ProductVersion { get; set; } = string.Empty;
    public IList<string> CurrentScopes { get; set; } = new List<string>();
    /// <summary>
    /// The tier as its integer value, matching the T0..T3 keys of TierLegend.
    /// </summary>
    public int CurrentMaxTier { get; set; }
    public IList<CapabilityOperation> Operations { get; set; } = new List<CapabilityOperation>();

    /// <summary>
    /// A fixed legend of tier labels. Each manifest instance gets its own mutable dictionary.
    /// </summary>
    public IDictionary<string, string> TierLegend { get; set; } = new Dictionary<string, string>
    {
        ["T0"] = "read",
        ["T1"] = "edit",
        ["T2"] = "execute+audit",
        ["T3"] = "host/RCE"
    };
}

public class CapabilityOperation
{
    public string OperationId { get; set; } = string.Empty;
    public string Method { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
    public int Tier { get; set; }
    public string? RequiredScope { get; set; }
    public bool IsAvailable { get; set; }
    /// <summary>
    /// Null whenever IsAvailable is true.
    /// </summary>
    public string? UnavailableReason { get; set; }
}
