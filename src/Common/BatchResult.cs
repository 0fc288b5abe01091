/*
 * Result of a batch call: the shared result code and error inherited from ResultBase, plus one
 * outcome per item identified by name.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>Результат пакетной операции: исход по каждому элементу.</summary>
public class BatchResult : ResultBase
{
    public IList<BatchItemOutcome> Items { get; set; } = new List<BatchItemOutcome>();
}

public class BatchItemOutcome
{
    public string Name { get; set; } = string.Empty;
    public ResultCode ResultCode { get; set; }
    public string Error { get; set; }
}
