using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Runtime;
using System.Runtime.ConstrainedExecution;

namespace std
{
    /// <summary>
    /// Native string buffer with helpers to copy and release its storage.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [DebugInfoInPDB, MiscellaneousBits(64), UnsafeValueType, NativeCppClass]
    internal struct NativeBuffer
    {
        #region Constructor

        /// <summary>
        /// Initializes the buffer and sets its content from another instance.
        /// </summary>
        /// <param name="_this">The instance to initialize.</param>
        /// <param name="s">The source instance.</param>
        [SpecialName]
        public unsafe static void InitializeFrom(NativeBuffer* _this, NativeBuffer* s)
        {
            *(uint*)((byte*)_this + 20) = 7u;
            *(uint*)((byte*)_this + 16) = 0u;
            *(short*)_this = 0;
            // The three fields are reset before the copy, so the buffer starts out as empty when
            // content from s is copied into it.
            Module1.acq(_this, s, 0u, uint.MaxValue);
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Releases the storage of the buffer and resets it to empty.
        /// </summary>
        [SpecialName]
        public unsafe static void ReleaseBuffer(NativeBuffer* _this)
        {
            // Storage is freed only when the value at offset 20 is 8 or more. After that, the
            // fields go back to the same empty state that InitializeFrom sets.
            if (8u <= *(uint*)((byte*)_this + 20))
            {
                Module1.delete(*(int*)_this);
            }
            *(uint*)((byte*)_this + 20) = 7u;
            *(uint*)((byte*)_this + 16) = 0u;
            *(short*)_this = 0;
        }

        #endregion
    }
}
