using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The module's native helpers for DsCDTAOffset and std.NativeBuffer. Heap blocks of a
/// NativeBuffer are named by an int (its first 4 bytes), which this class maps to the block.
/// </summary>
internal static class Module1
{
    private static readonly Dictionary<int, IntPtr> blocks = new Dictionary<int, IntPtr>();
    private static int lastBlock;

    /// <summary>
    /// Copies the 20-byte state of s into _this.
    /// </summary>
    internal unsafe static void ahf(DsCDTAOffset* _this, DsCDTAOffset* s)
    {
        Buffer.MemoryCopy(s, _this, sizeof(DsCDTAOffset), sizeof(DsCDTAOffset));
    }

    /// <summary>
    /// Releases the state of _this: its 20 bytes end cleared.
    /// </summary>
    internal unsafe static void ahw(DsCDTAOffset* _this)
    {
        for (int i = 0; i < sizeof(DsCDTAOffset); i++)
        {
            ((byte*)_this)[i] = 0;
        }
    }

    /// <summary>
    /// Assigns at most count characters of s, from offset on, to _this. A copy longer than the
    /// capacity of _this takes a new block of its own and frees the one _this had.
    /// </summary>
    internal unsafe static std.NativeBuffer* acq(std.NativeBuffer* _this, std.NativeBuffer* s, uint offset, uint count)
    {
        uint length = *(uint*)((byte*)s + 16);
        // The characters are taken out first, so that s may be _this itself.
        string copy = new string(Characters(s), (int)offset, (int)Math.Min(count, length - offset));
        uint capacity = *(uint*)((byte*)_this + 20);
        if (copy.Length > capacity)
        {
            int block = Allocate((uint)copy.Length + 1);
            if (8u <= capacity)
            {
                delete(*(int*)_this);
            }
            *(int*)_this = block;
            *(uint*)((byte*)_this + 20) = (uint)copy.Length;
        }
        char* target = Characters(_this);
        for (int i = 0; i < copy.Length; i++)
        {
            target[i] = copy[i];
        }
        target[copy.Length] = '\0';
        *(uint*)((byte*)_this + 16) = (uint)copy.Length;
        return _this;
    }

    /// <summary>
    /// Frees a block that Allocate took.
    /// </summary>
    internal static void delete(int block)
    {
        lock (blocks)
        {
            Marshal.FreeHGlobal(blocks[block]);
            blocks.Remove(block);
        }
    }

    /// <summary>
    /// Takes a heap block for the given number of wide characters and returns the int that names it.
    /// </summary>
    internal static int Allocate(uint characters)
    {
        lock (blocks)
        {
            blocks.Add(++lastBlock, Marshal.AllocHGlobal((int)characters * sizeof(char)));
            return lastBlock;
        }
    }

    /// <summary>
    /// Returns the address of a block that Allocate took.
    /// </summary>
    internal unsafe static char* Address(int block)
    {
        lock (blocks)
        {
            return (char*)blocks[block];
        }
    }

    /// <summary>
    /// The characters of a buffer: inline while its capacity is 7, else in its block.
    /// </summary>
    private unsafe static char* Characters(std.NativeBuffer* buffer)
    {
        return 8u <= *(uint*)((byte*)buffer + 20) ? Address(*(int*)buffer) : (char*)buffer;
    }
}
