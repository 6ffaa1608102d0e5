/*
 * Fixed-size 20-byte native value type whose copy and release helpers forward the raw pointers to
 * Module1.ahf and Module1.ahw, and callers keep ownership of both instances.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Runtime;
using System.Runtime.ConstrainedExecution;

[StructLayout(LayoutKind.Sequential, Size = 20), NativeCppClass, UnsafeValueType, MiscellaneousBits(64), DebugInfoInPDB]
internal struct DsCDTAOffset
{
    [SpecialName]
    public unsafe static void CopyFrom(DsCDTAOffset* _this, DsCDTAOffset* s)
    {
        Module1.ahf(_this, s);
    }

    [SpecialName]
    public unsafe static void Release(DsCDTAOffset* _this)
    {
        Module1.ahw(_this);
    }
}
