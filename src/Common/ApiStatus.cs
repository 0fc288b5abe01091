/*
 * Numeric HTTP status codes used by the API, grouped into success, client error and server error;
 * each value matches the standard HTTP code.
 */
namespace CyneRex.PublicApi.Contracts.Common;

public static class ApiStatus
{
    public const int Ok = 200;
    public const int Created = 201;
    public const int NoContent = 204;

    public const int BadRequest = 400;
    public const int Unauthorized = 401;
    public const int Forbidden = 403;
    public const int NotFound = 404;
    public const int Conflict = 409;
    public const int TooManyRequests = 429;

    public const int InternalServerError = 500;
}
