/*
 * Native value type whose copy helper has an empty body, so copying leaves the target untouched.
 */
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.VisualC;

namespace std
{
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB]
    internal struct NativeRef
    {
        [SpecialName]
        public unsafe static void CopyRef(NativeRef* _this, NativeRef* s)
        {
        }
    }
}
