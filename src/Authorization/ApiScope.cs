/*
 * Defines the scope strings an API key can be granted. Catalog lists every declared scope, and
 * Reserved picks out the io and system scopes. IsKnown checks a string against Catalog.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Authorization;

/// <summary>Области доступа API-ключа.</summary>
public static class ApiScope
{
    public const string ProjectRead = "project:read";
    public const string ProjectEdit = "project:edit";
    public const string ProjectRun = "project:run";
    public const string ProjectRecord = "project:record";
    public const string TaskRead = "task:read";
    public const string TaskEdit = "task:edit";
    public const string TaskControl = "task:control";
    public const string InstanceRead = "instance:read";
    public const string InstanceControl = "instance:control";
    public const string InstanceInteract = "instance:interact";
    public const string CodeRead = "code:read";
    public const string CodeAuthor = "code:author";
    public const string Admin = "admin";
    public const string IoFilesystem = "io:filesystem";
    public const string IoNetwork = "io:network";
    public const string IoDatabase = "io:database";
    public const string SystemExec = "system:exec";

    /// <summary>
    /// Holds all seventeen constants declared above. A new scope constant must also be added here,
    /// or IsKnown rejects it.
    /// </summary>
    public static readonly IReadOnlyList<string> Catalog = new[]
    {
        ProjectRead, ProjectEdit, ProjectRun, ProjectRecord,
        TaskRead, TaskEdit, TaskControl,
        InstanceRead, InstanceControl, InstanceInteract,
        CodeRead, CodeAuthor, Admin,
        IoFilesystem, IoNetwork, IoDatabase, SystemExec
    };

    /// <summary>
    /// Every entry here is also in Catalog, so each reserved scope still passes IsKnown.
    /// </summary>
    public static readonly IReadOnlyList<string> Reserved = new[]
    {
        IoFilesystem, IoNetwork, IoDatabase, SystemExec
    };

    /// <summary>
    /// Linear scan with ordinal, case-sensitive equality: "Project:Read" is not known, and null
    /// returns false because no catalog entry is null.
    /// </summary>
    public static bool IsKnown(string scope)
    {
        foreach (string known in Catalog)
        {
            if (known == scope) return true;
        }
        return false;
    }
}
