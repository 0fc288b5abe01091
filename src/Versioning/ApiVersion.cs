/*
 * Version strings; BasePath repeats Major, so changing one means changing the other.
 */
namespace CyneRex.PublicApi.Contracts.Versioning;

public static class ApiVersion
{
    public const string Major = "v1";
    public const string BasePath = "/api/v1";
    public const string ContractVersion = "1.3.0";
}
