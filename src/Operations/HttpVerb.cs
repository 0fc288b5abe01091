/*
 * HTTP methods as an enum; Get is the default value, zero.
 */
namespace CyneRex.PublicApi.Contracts.Operations;

public enum HttpVerb
{
    Get,
    Post,
    Put,
    Delete,
    Patch
}
