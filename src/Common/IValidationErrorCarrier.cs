/*
 * Implemented by types that expose a mutable list of validation errors.
 */
using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Common;

public interface IValidationErrorCarrier
{
    IList<ValidationErrorDto> ValidationErrors { get; }
}
