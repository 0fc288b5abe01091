/*
 * Numeric result codes where zero means success and each nonzero value names one failure kind.
 */
namespace CyneRex.PublicApi.Contracts.Common;

public enum ResultCode
{
    RESULT_OK = 0,
    RESULT_ERROR = 1,
    RESULT_NOT_FOUND = 2,
    RESULT_INVALID_PARAMS = 3,
    RESULT_UNSUPPORTED_FEATURE = 4,
    RESULT_PERMISSION_DENIED = 5,
    RESULT_FAILED_PRECONDITION = 6,
    RESULT_PROJECT_NOT_OPEN = 7,
}
