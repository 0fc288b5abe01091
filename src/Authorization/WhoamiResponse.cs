/*
 * Describes a key: its id, label, maximum tier as a plain int, scopes and optional expiry; KeyId
 * and Scopes start empty, not null.
 */
using System;
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Authorization;

public sealed class WhoamiResponse
{
    public string KeyId { get; set; } = string.Empty;

    public string Label { get; set; }

    public int MaxTier { get; set; }

    public IReadOnlyCollection<string> Scopes { get; set; } = Array.Empty<string>();

    public DateTimeOffset? ExpiresAt { get; set; }
}
