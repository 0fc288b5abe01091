/*
 * Risk levels numbered 0 to 3; CategoryRiskMap treats T3 as dangerous.
 */
namespace CyneRex.PublicApi.Contracts.Authorization;

public enum RiskTier
{
    T0 = 0,
    T1 = 1,
    T2 = 2,
    T3 = 3,
}
