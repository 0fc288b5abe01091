/*
 * Describes one group whose placement conflicts, listing the other groups and the static blocks it
 * collides with.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>Конфликт размещения группы.</summary>
public class LayoutConflictDto
{
    public string GroupId { get; set; }
    public IList<string> ConflictingGroupIds { get; set; }
    public IList<string> ConflictingStaticBlocks { get; set; }
}
