/*
 * Tests the native buffer and struct helpers by writing raw bytes into stack structs and reading
 * them back. A NativeBuffer is read as follows: its first bytes hold up to seven characters inline
 * or, when the capacity at byte 20 is 8 or more, an int that names a Module1 block; the length
 * sits at byte 16. The tests check that copies keep the text and its terminator, that a long copy
 * gets a block of its own that release frees, and what offset, handle and ref copies do to the
 * bytes.
 */
using System.Collections.Generic;
using std;
using Xunit;

public unsafe class NativeTests
{
    /// <summary>
    /// Same offsets as Module1 reads: the length at byte 16 and the capacity at byte 20.
    /// </summary>
    private static uint Capacity(NativeBuffer* b) { return *(uint*)((byte*)b + 20); }
    private static uint Length(NativeBuffer* b) { return *(uint*)((byte*)b + 16); }

    private static string Text(NativeBuffer* b)
    {
        // Mirrors Module1.Characters, so "a short" at capacity 7 is read from the struct itself,
        // while the 38-character string is read from its block.
        char* chars = Capacity(b) >= 8 ? Module1.Address(*(int*)b) : (char*)b;
        // Fails the test unless the terminator sits right after the last character.
        Assert.Equal('\0', chars[Length(b)]);
        return new string(chars, 0, (int)Length(b));
    }

    [Fact]
    public void InitializeFromCopiesShortStringsInline()
    {
        NativeBuffer source, copy;
        // Seven characters plus the terminator fill 16 bytes, exactly the inline area before the
        // length field.
        char* chars = (char*)&source;
        for (int i = 0; i < 7; i++) chars[i] = "a short"[i];
        chars[7] = '\0';
        *(uint*)((byte*)&source + 16) = 7;
        *(uint*)((byte*)&source + 20) = 7;

        NativeBuffer.InitializeFrom(&copy, &source);

        Assert.Equal(7u, Capacity(&copy));
        Assert.Equal("a short", Text(&copy));
    }

    [Fact]
    public void InitializeFromCopiesLongStringsIntoABlockOfTheirOwnThatReleaseFrees()
    {
        const string text = "a string of more than seven characters";
        NativeBuffer source, copy;
        // Length plus one leaves room for the terminator, as Module1.acq allocates.
        int sourceBlock = Module1.Allocate((uint)text.Length + 1);
        char* chars = Module1.Address(sourceBlock);
        for (int i = 0; i < text.Length; i++) chars[i] = text[i];
        chars[text.Length] = '\0';
        *(int*)&source = sourceBlock;
        *(uint*)((byte*)&source + 16) = (uint)text.Length;
        *(uint*)((byte*)&source + 20) = (uint)text.Length;

        NativeBuffer.InitializeFrom(&copy, &source);

        int copyBlock = *(int*)&copy;
        // A shared block would be freed twice by the two releases below.
        Assert.NotEqual(sourceBlock, copyBlock);
        Assert.Equal(text, Text(&copy));

        NativeBuffer.ReleaseBuffer(&copy);
        NativeBuffer.ReleaseBuffer(&source);

        // Address indexes the block dictionary, which throws KeyNotFoundException once the key is
        // gone, so this proves the copy's block was freed.
        Assert.Throws<KeyNotFoundException>(() => { Module1.Address(copyBlock); });
        // After release the buffer is back to the empty inline state: capacity 7, length 0, and a
        // terminator as its first character.
        Assert.Equal(7u, Capacity(&copy));
        Assert.Equal(0u, Length(&copy));
        Assert.Equal('\0', *(char*)&copy);
    }

    [Fact]
    public void DsCDTAOffsetCopyFromCopiesAllBytesAndReleaseClearsThem()
    {
        DsCDTAOffset source, copy;
        byte* s = (byte*)&source, c = (byte*)&copy;
        // Filling the target with 0xFF makes any byte that the copy skips show up as a failure.
        for (int i = 0; i < 20; i++) { s[i] = (byte)(i + 1); c[i] = 0xFF; }

        DsCDTAOffset.CopyFrom(&copy, &source);
        for (int i = 0; i < 20; i++) Assert.Equal(i + 1, c[i]);

        DsCDTAOffset.Release(&copy);
        for (int i = 0; i < 20; i++) Assert.Equal(0, c[i]);
    }

    [Fact]
    public void CopyingNativeHandleAndNativeRefLeavesBothUntouched()
    {
        NativeHandle h1, h2;
        NativeRef r1, r2;
        *(byte*)&h1 = 1; *(byte*)&h2 = 2; *(byte*)&r1 = 3; *(byte*)&r2 = 4;

        // The assertion expects each first byte unchanged, so neither call may write into the
        // first byte of either argument.
        NativeHandle.CopyValue(&h1, &h2);
        NativeRef.CopyRef(&r1, &r2);

        Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { *(byte*)&h1, *(byte*)&h2, *(byte*)&r1, *(byte*)&r2 });
    }
}
