/*
 * Machine-readable snake_case error codes, each a plain string constant. Several are narrower than
 * any HTTP status: ProjectNotOpen, NoActiveInteraction, InstanceBusy, SessionNotFound and
 * SessionExpired sit beside the generic BadRequest, NotFound and FailedPrecondition codes.
 */
namespace CyneRex.PublicApi.Contracts.Common;

public static class ApiErrorCodes
{
    public const string BadRequest = "bad_request";
    public const string Unauthorized = "unauthorized";
    public const string Forbidden = "forbidden";
    public const string PolicyViolation = "policy_violation";
    public const string NotFound = "not_found";
    public const string ProjectNotOpen = "project_not_open";
    public const string FailedPrecondition = "failed_precondition";
    public const string NoActiveInteraction = "no_active_interaction";
    public const string InstanceBusy = "instance_busy";
    public const string SessionNotFound = "session_not_found";
    public const string SessionExpired = "session_expired";
    public const string RateLimited = "rate_limited";
    public const string InternalError = "internal_error";
}
