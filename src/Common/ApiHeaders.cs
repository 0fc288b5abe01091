/*
 * Holds the name of the HTTP header that carries the Uow id.
 */
namespace CyneRex.PublicApi.Contracts.Common;

public static class ApiHeaders
{
    public const string UowId = "X-Zenvalor-Uow-Id";
}
