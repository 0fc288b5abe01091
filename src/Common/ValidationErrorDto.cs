/*
 * Describes why one request parameter failed validation, with the expected values and the received
 * value when they are known.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>Ошибка проверки одного параметра запроса.</summary>
public class ValidationErrorDto
{
    public string ParameterName { get; set; } = string.Empty;
    public string Code { get; set; } = string.Empty;
    public string Message { get; set; } = string.Empty;
    public IList<string> Expected { get; set; }
    public string Got { get; set; }
}
