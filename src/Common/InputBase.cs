namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>Базовый тип входных данных операции.</summary>
public class InputBase
{
    /// <summary>
    /// Identifies the session the operation runs against.
    /// </summary>
    public string Session { get; set; }
}
