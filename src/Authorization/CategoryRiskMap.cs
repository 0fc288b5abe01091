/*
 * Maps an action's category, and optionally its action name, to a risk tier plus an optional scope
 * string. Classify with both names first looks up "category|action" in the override table, then
 * falls back to the per-category table, then to Default; both lookups ignore case. IsDangerous and
 * the All and Overrides properties read the same two static tables, which are filled once at type
 * initialization and not changed anywhere in this class.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Authorization;

public static class CategoryRiskMap
{
    /// <summary>
    /// Matches the "OwnCode" key in TypeDefaults, which classifies it as T3 with scope
    /// "code:author".
    /// </summary>
    public const string OwnCodeCategory = "OwnCode";

    /// <summary>
    /// Returned for null, empty or unlisted categories; for example, Classify("Macros") gives T1
    /// with a null scope.
    /// </summary>
    public static readonly Classification Default = new(RiskTier.T1, null);

    private static Classification C(RiskTier tier, string scope = null) => new(tier, scope);

    /// <summary>
    /// Per-category tiers keyed with OrdinalIgnoreCase, so "file" and "File" hit the same entry; a
    /// category missing here falls back to Default.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Classification> TypeDefaults =
        new Dictionary<string, Classification>(System.StringComparer.OrdinalIgnoreCase)
        {
            ["OwnCode"] = C(RiskTier.T3, "code:author"),

            ["File"] = C(RiskTier.T3, "io:filesystem"),
            ["Directory"] = C(RiskTier.T3, "io:filesystem"),
            ["FTPFile"] = C(RiskTier.T3, "io:filesystem"),
            ["FTPDirectory"] = C(RiskTier.T3, "io:filesystem"),
            ["ImageProcessing"] = C(RiskTier.T3, "io:filesystem"),
            ["Profile"] = C(RiskTier.T3, "io:filesystem"),
            ["DroidFile"] = C(RiskTier.T3, "io:filesystem"),

            ["Db"] = C(RiskTier.T3, "io:database"),

            ["HTTP"] = C(RiskTier.T3, "io:network"),
            ["Mail"] = C(RiskTier.T3, "io:network"),
            ["Sms"] = C(RiskTier.T3, "io:network"),

            ["Project"] = C(RiskTier.T3, "project:run"),

            ["DroidUtils"] = C(RiskTier.T3, "system:exec"),
            ["DroidLSPosed"] = C(RiskTier.T3, "system:exec"),

            ["ZbIntegration"] = C(RiskTier.T3, "instance:control"),

            ["WebBrowser"] = C(RiskTier.T2, null),
            ["HTMLElement"] = C(RiskTier.T2, null),
            ["Emulation"] = C(RiskTier.T2, null),
            ["DroidEmulation"] = C(RiskTier.T2, null),
            ["CalabashManipulation"] = C(RiskTier.T2, null),
            ["Captcha"] = C(RiskTier.T2, null),
            ["AvdManager"] = C(RiskTier.T2, "instance:control"),

            ["List"] = C(RiskTier.T1, null),
            ["Table"] = C(RiskTier.T1, null),
            ["TextProcessing"] = C(RiskTier.T1, null),
            ["VariableOperations"] = C(RiskTier.T1, null),
            ["Logic"] = C(RiskTier.T1, null),
            ["Random"] = C(RiskTier.T1, null),
            ["JsonXml"] = C(RiskTier.T1, null),
            ["Spintax"] = C(RiskTier.T1, null),
            ["ContentAnalysis"] = C(RiskTier.T1, null),
            ["ProxyChecker"] = C(RiskTier.T1, null),
            ["AI"] = C(RiskTier.T1, null),
        };

    /// <summary>
    /// Keys are the category and action joined by '|', built the same way in Classify. An entry can
    /// lower a tier, as Profile|ChangeValue drops Profile's T3 to T1 with no scope, or raise it, as
    /// List|SaveToFile lifts List's T1 to T3 with scope "io:filesystem".
    /// </summary>
    private static readonly IReadOnlyDictionary<string, Classification> ActionOverrides =
        new Dictionary<string, Classification>(System.StringComparer.OrdinalIgnoreCase)
        {
            ["File|Read"] = C(RiskTier.T2, "io:filesystem"),
            ["File|IsExists"] = C(RiskTier.T2, "io:filesystem"),
            ["Directory|GetFiles"] = C(RiskTier.T2, "io:filesystem"),
            ["Directory|GetDirectories"] = C(RiskTier.T2, "io:filesystem"),
            ["Directory|GetFile"] = C(RiskTier.T2, "io:filesystem"),
            ["Directory|CheckDirectory"] = C(RiskTier.T2, "io:filesystem"),
            ["FTPDirectory|GetFiles"] = C(RiskTier.T2, "io:filesystem"),
            ["Profile|Load"] = C(RiskTier.T2, "io:filesystem"),
            ["Profile|ChangeValue"] = C(RiskTier.T1, null),
            ["Profile|Update"] = C(RiskTier.T1, null),
            ["DroidFile|Push"] = C(RiskTier.T2, "io:filesystem"),
            ["Mail|Receive"] = C(RiskTier.T2, "io:network"),

            ["Sms|GetStatus"] = C(RiskTier.T2, "io:network"),

            ["ZbIntegration|ZB_INTEGRATION_GET_PROFILES"] = C(RiskTier.T2, "instance:control"),
            ["ZbIntegration|ZB_INTEGRATION_CREATE_PROFILES"] = C(RiskTier.T2, "instance:control"),
            ["ZbIntegration|ZB_INTEGRATION_START_INSTANCE"] = C(RiskTier.T2, "instance:control"),
            ["ZbIntegration|ZB_INTEGRATION_STOP_INSTANCE"] = C(RiskTier.T2, "instance:control"),

            ["AvdManager|Delete"] = C(RiskTier.T3, "instance:control"),
            ["AvdManager|FactoryReset"] = C(RiskTier.T3, "instance:control"),

            ["List|SaveToFile"] = C(RiskTier.T3, "io:filesystem"),
            ["List|BindToFile"] = C(RiskTier.T3, "io:filesystem"),
            ["Table|SaveToFile"] = C(RiskTier.T3, "io:filesystem"),
            ["Table|BindToFile"] = C(RiskTier.T3, "io:filesystem"),
        };

    /// <summary>
    /// None of these names has an entry in TypeDefaults, so Classify returns Default (T1, no scope)
    /// for each of them.
    /// </summary>
    public static readonly IReadOnlyList<string> KnownUnmappedTypes = new[] { "Macros", "Script", "Binary" };

    public static Classification Classify(string category)
    {
        if (!string.IsNullOrEmpty(category) && TypeDefaults.TryGetValue(category, out var cls))
            return cls;
        return Default;
    }

    public static Classification Classify(string category, string action)
    {
        // Both names must be non-empty, otherwise the override lookup is skipped: Classify("File",
        // null) returns File's T3 default. Example: ("file", "READ") builds "file|READ", which
        // matches "File|Read" ignoring case and gives T2.
        if (!string.IsNullOrEmpty(category) && !string.IsNullOrEmpty(action) &&
            ActionOverrides.TryGetValue(category + "|" + action, out var cls))
            return cls;
        return Classify(category);
    }

    /// <summary>
    /// Reads only the category table, so action overrides are not seen: IsDangerous("List") is
    /// false even though List|SaveToFile is T3, and IsDangerous("File") is true even though
    /// File|Read is T2.
    /// </summary>
    public static bool IsDangerous(string category) => Classify(category).Tier == RiskTier.T3;

    /// <summary>
    /// All and Overrides return the table instances themselves, typed as read-only dictionaries,
    /// rather than copies.
    /// </summary>
    public static IReadOnlyDictionary<string, Classification> All => TypeDefaults;

    public static IReadOnlyDictionary<string, Classification> Overrides => ActionOverrides;

    /// <summary>
    /// An immutable tier-and-scope pair; default(Classification) has Tier T0 and a null Scope, and
    /// no table entry uses T0.
    /// </summary>
    public readonly struct Classification
    {
        public Classification(RiskTier tier, string scope)
        {
            Tier = tier;
            Scope = scope;
        }

        public RiskTier Tier { get; }

        public string Scope { get; }
    }
}
