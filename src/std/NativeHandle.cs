/*
 * Native value type whose copy helper has an empty body, so copying leaves the target unchanged.
 */
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.VisualC;


namespace std
{
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct NativeHandle
    {

        [SpecialName]
        public unsafe static void CopyValue(NativeHandle* _this, NativeHandle* s)
        {
        }

    }
}
