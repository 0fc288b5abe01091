/*
 * Implemented by types that expose a mutable list of layout conflicts.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Common;

public interface ILayoutConflictCarrier
{
    IList<LayoutConflictDto> LayoutConflicts { get; }
}
