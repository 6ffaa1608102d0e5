// Stand-in: the native interfaces of the platform's access library, which cannot be had here.
// DMAPort only holds pointers to them, so they are opaque and have no members.
using System.Runtime.CompilerServices;

namespace DsNClibAccess
{
    [NativeCppClass]
    internal struct IDsClibAccessManagement
    {
    }

    [NativeCppClass]
    internal struct IDsClibAccess
    {
    }
}
