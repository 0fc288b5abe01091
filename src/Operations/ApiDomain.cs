/*
 * Areas an API operation can belong to, including CrossCutting.
 */
namespace CyneRex.PublicApi.Contracts.Operations;

public enum ApiDomain
{
    ProjectMaker,
    ZenvalorPoster,
    Instance,
    Android,
    CrossCutting,
}
