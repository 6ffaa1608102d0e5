using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Opaque native application configuration. DMAPort only holds a pointer to it.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
internal struct DsCDTAApplConfiguration
{
}
