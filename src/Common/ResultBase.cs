namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>Базовый тип результата операции.</summary>
public class ResultBase
{
    /// <summary>
    /// Not described in operation JSON schemas; the mapper skips members declared here.
    /// </summary>
    public ResultCode ResultCode { get; set; }
    public string Error { get; set; }
}
