/*
 * Builds a capabilities manifest for one caller. Each served operation is listed once with its
 * verb, full path, tier and scope. It is marked available, or given the first failing reason from
 * an ordered check of implementation, tier and scope. A null auth context is treated as tier T0
 * with no scopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyneRex.PublicApi.Contracts.Authorization;
using CyneRex.PublicApi.Contracts.Operations;
using CyneRex.PublicApi.Contracts.Versioning;

namespace CyneRex.PublicApi.Contracts.Capabilities;

/// <summary>Строит описание возможностей по обслуживаемым операциям и контексту авторизации.</summary>
public static class CapabilitiesManifestBuilder
{
    /// <summary>
    /// The ProjectMaker domain operations followed by the cross-cutting ones, computed once when
    /// the type is first used.
    /// </summary>
    public static IReadOnlyList<OperationDescriptor> ProjectMakerHostOperations { get; } =
        OperationCatalog.ForDomain(ApiDomain.ProjectMaker)
            .Concat(OperationCatalog.ForDomain(ApiDomain.CrossCutting))
            .ToList();

    public static CapabilitiesManifest Build(string host, IEnumerable<OperationDescriptor> servedOperations, AuthContext? auth, string? productVersion = null)
    {
        if (host == null) throw new ArgumentNullException(nameof(host));
        if (servedOperations == null) throw new ArgumentNullException(nameof(servedOperations));

        var manifest = new CapabilitiesManifest
        {
            Host = host,
            Version = ApiVersion.ContractVersion,
            ProductVersion = productVersion ?? string.Empty,
            CurrentScopes = auth?.GrantedScopes.ToList() ?? new List<string>(),
            CurrentMaxTier = (int)(auth?.MaxTier ?? RiskTier.T0)
        };

        // Tracks operation ids already written, so a duplicate id keeps only its first occurrence.
        var seenIds = new HashSet<string>();
        foreach (OperationDescriptor op in servedOperations)
        {
            // Null entries are skipped rather than rejected.
            if (op == null || !seenIds.Add(op.OperationId)) continue;

            string? reason = UnavailableReasonFor(op, auth);
            manifest.Operations.Add(new CapabilityOperation
            {
                OperationId = op.OperationId,
                Method = op.Method.ToString().ToUpperInvariant(),
                Path = op.FullPath,
                Tier = (int)op.Tier,
                RequiredScope = op.RequiredScope,
                IsAvailable = reason == null,
                UnavailableReason = reason
            });
        }

        return manifest;
    }

    private static string? UnavailableReasonFor(OperationDescriptor op, AuthContext? auth)
    {
        // The checks run in a fixed order, so an unimplemented T3 operation reports NotImplemented
        // rather than TierTooLow.
        if (!op.IsImplemented) return CapabilityUnavailableReasons.NotImplemented;

        // With no auth context the caller is limited to T0.
        RiskTier maxTier = auth?.MaxTier ?? RiskTier.T0;
        if (op.Tier > maxTier) return CapabilityUnavailableReasons.TierTooLow;

        // With no auth context, any operation that needs a scope reports MissingScope, even at
        // tier T0.
        if (op.RequiredScope != null && (auth == null || !auth.HasScope(op.RequiredScope)))
            return CapabilityUnavailableReasons.MissingScope;

        return null;
    }
}
