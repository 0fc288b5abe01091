/*
 * Holds the authorization state of one API key. It answers whether the key has expired and whether
 * it may call an operation of a given tier and scope.
 */
using System;
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Authorization;

/// <summary>Контекст авторизации API-ключа: уровень риска, области доступа и срок действия.</summary>
public class AuthContext
{
    public string KeyId { get; set; } = string.Empty;
    public string? Label { get; set; }
    public RiskTier MaxTier { get; set; }
    public IReadOnlyCollection<string> GrantedScopes { get; set; } = Array.Empty<string>();
    public DateTimeOffset? ExpiresAt { get; set; }
    public bool RequiresHumanConfirmation { get; set; }

    public bool IsExpired(DateTimeOffset now)
    {
        // With no ExpiresAt the key never expires. At exactly ExpiresAt it already counts as
        // expired.
        return ExpiresAt.HasValue && now >= ExpiresAt.Value;
    }

    public bool HasScope(string scope)
    {
        // A null or empty scope counts as granted.
        if (string.IsNullOrEmpty(scope)) return true;
        foreach (string granted in GrantedScopes)
        {
            if (granted == scope) return true;
        }
        return false;
    }

    public bool Allows(RiskTier operationTier, string? requiredScope)
    {
        // The tier check comes first, so an operation above MaxTier is refused even when its scope
        // is granted. A null scope skips the scope check.
        if (operationTier > MaxTier) return false;
        return requiredScope == null || HasScope(requiredScope);
    }
}
