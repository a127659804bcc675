/*
 * Keeps UTF-16 text in an unmanaged HGlobal block that callers edit by replacing a range of
 * characters with new text. Each insert goes through ReplaceRange, which first moves the tail
 * after the range to its new offset. WriteReplacement then writes the new text and copies the
 * prefix, either within the current block or into a larger new block that takes its place. Every
 * copy passes through MemoryCopy, which checks the destination size and hands off to Memmove, a
 * size-specialized byte copier that defers to a native entry point for overlapping or large moves.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using VNQ;

namespace nx4z
{
  public partial class NativeCharBuffer : IDisposable
  {
    /// <summary>
    /// _capacity and _length count chars, not bytes; ToBytes doubles them before they reach the
    /// byte-based copy routines.
    /// </summary>
    private IntPtr _ptr;
    private int _capacity;
    private int _length;

    /// <summary>
    /// External native move routine, reached only through CallMemmove.
    /// </summary>
    [DllImport("QCall", EntryPoint = "__Memmove", CharSet = CharSet.Unicode)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    private static extern unsafe void QCallMemmove(byte* dst, byte* src, ulong len);

    public IntPtr Pointer
    {
      get => _ptr;
      private set => _ptr = value;
    }

    public int Capacity
    {
      get => _capacity;
      private set => _capacity = value;
    }

    public int CapacityInBytes => ToBytes(Capacity);

    public int Length
    {
      get => _length;
      private set => _length = value;
    }

    /// <summary>
    /// AllocHGlobal does not zero the block, so chars beyond Length hold whatever the memory held
    /// before.
    /// </summary>
    private IntPtr Allocate(int chars)
    {
      return Marshal.AllocHGlobal(ToBytes(chars));
    }

    private void FreeBuffer()
    {
      Marshal.FreeHGlobal(Pointer);
    }

    public void Dispose()
    {
      Marshal.FreeHGlobal(Pointer);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Treats Pointer as a char array; reads and writes are refused when index is at or past
    /// Length.
    /// </summary>
    public unsafe char this[int index]
    {
      get
      {
        if (index >= Length)
        {
          throw new ArgumentOutOfRangeException();
        }
        return ((char*)Pointer.ToPointer())[index];
      }
      set
      {
        if (index >= Length)
        {
          throw new ArgumentOutOfRangeException();
        }
        ((char*)Pointer.ToPointer())[index] = value;
      }
    }

    public void Insert(char c, int index)
    {
      // A zero-length range at index removes nothing, so the char is simply inserted there.
      Insert(c, (sNA)(index, 0));
    }

    public void Insert(string str, int index)
    {
      Insert(str, (sNA)(index, 0));
    }

    /// <summary>
    /// Puts c in place of the range toReplace; a range of length 0 inserts at its start.
    /// </summary>
    public unsafe void Insert(char c, sNA toReplace)
    {
      // &c points at the parameter's own storage, from which ReplaceRange reads exactly one char.
      ReplaceRange(&c, 1, toReplace);
    }

    public unsafe void Insert(string str, sNA toReplace)
    {
      // fixed pins the string so its chars stay in place while they are copied through the
      // pointer.
      fixed (char* text = str)
      {
        ReplaceRange(text, str.Length, toReplace);
      }
    }

    /// <summary>
    /// A .NET char is two bytes, so 5 chars become 10 bytes.
    /// </summary>
    private static int ToBytes(int chars)
    {
      return chars * 2;
    }

    /// <summary>
    /// Example: "abcde" with Length 5 and Capacity 8, replacing range (1, 2) with "XYZ" gives
    /// growth 1. The tail "de" moves from offset 3 to 4, "XYZ" lands at 1, and Length becomes 6,
    /// giving "aXYZde".
    /// </summary>
    private unsafe void ReplaceRange(char* text, int textLength, sNA toReplace)
    {
      ReplaceState state = default;
      state.toReplace = toReplace;
      state.text = text;
      state.textLength = textLength;
      // growth is negative when the text is shorter than the range, so Length shrinks.
      int growth = state.textLength - state.toReplace.gTby;
      state.src = (char*)Pointer.ToPointer();
      if (Length + growth <= Capacity)
      {
        // The tail after the replaced range moves in place to its new offset first, as the growing
        // path below copies it.
        MemoryCopy(
          state.src + state.toReplace.OTbM + state.toReplace.gTby,
          state.src + state.toReplace.OTbM + state.textLength,
          ToBytes(Capacity - state.toReplace.OTbM - state.textLength),
          ToBytes(Length - state.toReplace.OTbM - state.toReplace.gTby));
        WriteReplacement(state.src, Capacity, ref state);
        Length += growth;
        return;
      }
      // Capacity 8 becomes 12; the float product is truncated toward zero by the cast.
      int newCapacity = (int)(Capacity * 1.5f);
      IntPtr newPtr = Allocate(newCapacity);
      char* dst = (char*)newPtr.ToPointer();
      MemoryCopy(
        state.src + state.toReplace.OTbM + state.toReplace.gTby,
        dst + state.toReplace.OTbM + state.textLength,
        ToBytes(newCapacity - state.toReplace.OTbM - state.textLength),
        ToBytes(Length - state.toReplace.OTbM - state.toReplace.gTby));
      WriteReplacement(dst, newCapacity, ref state);
      // The old block is released only after both copies have finished reading from state.src.
      FreeBuffer();
      Pointer = newPtr;
      Capacity = newCapacity;
      Length += growth;
    }

    /// <summary>
    /// Takes the source first, then the room at the destination and the byte count. A count above
    /// the room throws ArgumentOutOfRangeException, and a negative count makes the checked
    /// conversion throw OverflowException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [SecurityCritical]
    [CLSCompliant(false)]
    public static unsafe void MemoryCopy(void* source, void* destination, long destinationSizeInBytes, long sourceBytesToCopy)
    {
      if (sourceBytesToCopy > destinationSizeInBytes)
      {
        throw new ArgumentOutOfRangeException("textLength");
      }
      Memmove((byte*)destination, (byte*)source, checked((ulong)sourceBytesToCopy));
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void Memmove(byte* dst, byte* src, ulong len)
    {
      // Unsigned subtraction is below len only when dst starts inside [src, src + len). A forward
      // copy would overwrite source bytes before reading them, so that case goes to the native
      // routine.
      if ((ulong)dst - (ulong)src < len)
      {
        CallMemmove(dst, src, len);
        return;
      }
      if (len <= 16UL)
      {
        // Each size up to 16 is copied with at most four fixed-width moves, with no loop.
        switch ((int)len)
        {
          case 0:
            break;
          case 1:
            *dst = *src;
            break;
          case 2:
            *(short*)dst = *(short*)src;
            break;
          case 3:
            *(short*)dst = *(short*)src;
            *(dst + 2) = *(src + 2);
            break;
          case 4:
            *(int*)dst = *(int*)src;
            break;
          case 5:
            *(int*)dst = *(int*)src;
            *(dst + 4) = *(src + 4);
            break;
          case 6:
            *(int*)dst = *(int*)src;
            *(short*)(dst + 4) = *(short*)(src + 4);
            break;
          case 7:
            *(int*)dst = *(int*)src;
            *(short*)(dst + 4) = *(short*)(src + 4);
            *(dst + 6) = *(src + 6);
            break;
          case 8:
            *(long*)dst = *(long*)src;
            break;
          case 9:
            *(long*)dst = *(long*)src;
            *(dst + 8) = *(src + 8);
            break;
          case 10:
            *(long*)dst = *(long*)src;
            *(short*)(dst + 8) = *(short*)(src + 8);
            break;
          case 11:
            *(long*)dst = *(long*)src;
            *(short*)(dst + 8) = *(short*)(src + 8);
            *(dst + 10) = *(src + 10);
            break;
          case 12:
            *(long*)dst = *(long*)src;
            *(int*)(dst + 8) = *(int*)(src + 8);
            break;
          case 13:
            *(long*)dst = *(long*)src;
            *(int*)(dst + 8) = *(int*)(src + 8);
            *(dst + 12) = *(src + 12);
            break;
          case 14:
            *(long*)dst = *(long*)src;
            *(int*)(dst + 8) = *(int*)(src + 8);
            *(short*)(dst + 12) = *(short*)(src + 12);
            break;
          case 15:
            *(long*)dst = *(long*)src;
            *(int*)(dst + 8) = *(int*)(src + 8);
            *(short*)(dst + 12) = *(short*)(src + 12);
            *(dst + 14) = *(src + 14);
            break;
          case 16:
            *(long*)dst = *(long*)src;
            *(long*)(dst + 8) = *(long*)(src + 8);
            break;
        }
        return;
      }
      // Copies of 512 bytes or more are left to the native routine.
      if (len >= 512UL)
      {
        CallMemmove(dst, src, len);
        return;
      }
      // Aligns dst to 4 bytes. For example, with dst ending in 1, one byte is copied, then a short
      // because dst is now 2 mod 4.
      if (((ulong)dst & 3) != 0)
      {
        bool copyShort = true;
        if (((ulong)dst & 1) != 0)
        {
          *dst = *src;
          ++src;
          ++dst;
          --len;
          copyShort = ((ulong)dst & 2) != 0;
        }
        if (copyShort)
        {
          *(short*)dst = *(short*)src;
          src += 2;
          dst += 2;
          len -= 2UL;
        }
      }
      // One int copy brings dst to 8-byte alignment. Because len was above 16, at least 10 bytes
      // remain here.
      if (((ulong)dst & 4) != 0)
      {
        *(int*)dst = *(int*)src;
        src += 4;
        dst += 4;
        len -= 4UL;
      }
      // Example: after the alignment steps, 30 bytes left gives one 16-byte block. The remaining
      // 14 bytes match bits 8, 4 and 2, so the checks below copy 8, 4 and 2 bytes.
      ulong blocks = len / 16UL;
      while (blocks > 0UL)
      {
        *(long*)dst = *(long*)src;
        *(long*)(dst + 8) = *(long*)(src + 8);
        dst += 16;
        src += 16;
        --blocks;
      }
      if ((len & 8UL) != 0UL)
      {
        *(long*)dst = *(long*)src;
        dst += 8;
        src += 8;
      }
      if ((len & 4UL) != 0UL)
      {
        *(int*)dst = *(int*)src;
        dst += 4;
        src += 4;
      }
      if ((len & 2UL) != 0UL)
      {
        *(short*)dst = *(short*)src;
        dst += 2;
        src += 2;
      }
      if ((len & 1UL) != 0UL)
      {
        *dst = *src;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    private static unsafe void CallMemmove(byte* dst, byte* src, ulong len)
    {
      QCallMemmove(dst, src, len);
    }

    /// <summary>
    /// Writes the new text at the range start, then the chars before the range. In the in-place
    /// path dst equals state.src, so the prefix is copied onto itself.
    /// </summary>
    private static unsafe void WriteReplacement(char* dst, int dstCapacity, ref ReplaceState state)
    {
      // With a one-char destination, the single char is stored directly instead of going through
      // MemoryCopy.
      if (dstCapacity != 1)
      {
        MemoryCopy(state.text, dst + state.toReplace.OTbM, ToBytes(dstCapacity - state.toReplace.OTbM), ToBytes(state.textLength));
      }
      else
      {
        dst[state.toReplace.OTbM] = *state.text;
      }
      MemoryCopy(state.src, dst, ToBytes(dstCapacity), ToBytes(state.toReplace.OTbM));
    }

    /// <summary>
    /// Groups the ReplaceRange inputs so WriteReplacement receives them through one ref argument;
    /// src is the start of the block before any reallocation.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private unsafe struct ReplaceState
    {
      public sNA toReplace;
      public char* text;
      public int textLength;
      public char* src;
    }
  }
}
