using System;

namespace CyneRex.PublicApi.Contracts.OpenApi;

/// <summary>
/// Свойство не входит в тело операции, поэтому не описывается в её JSON-схеме.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RouteManagedAttribute : Attribute
{
}
