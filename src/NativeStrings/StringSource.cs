/*
 * Keeps a UTF-16 character buffer in unmanaged memory from Marshal.AllocHGlobal and edits it
 * through raw pointers. Every Insert overload funnels into Replace. Replace writes a run of
 * characters at the span's DIFX offset. It writes in place, or, when Length plus the net size
 * change exceeds capacity, into a new buffer 1.5 times larger that then takes the old one's place.
 * Byte moves go through MemoryCopy, which checks the destination size and calls Memmove. Memmove
 * copies up to 16 bytes with fixed-width stores, aligns and copies 16-byte blocks below 512 bytes,
 * and hands overlapping or larger moves to a native routine.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using nIFf;
using static lLQ0.ELQe;
namespace NativeStrings
{
    
    public partial class StringSource : IDisposable
    {
        /// <summary>
        /// Start of the unmanaged block this instance owns; it is released by FreeBuffer during
        /// growth and by Dispose.
        /// </summary>
        private IntPtr buffer;
        /// <summary>
        /// Measured in chars, not bytes; GetByteCapacity and Allocate convert with ToByteCount.
        /// </summary>
        private int capacity;
        /// <summary>
        /// Upper bound the indexer checks against.
        /// </summary>
        private int length;
        /// <summary>
        /// Native routine reached only through MemmoveLarge, for overlapping moves and moves of 512
        /// bytes or more.
        /// </summary>
        [DllImport("QCall", EntryPoint = "__Memmove", CharSet = CharSet.Unicode), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        private static extern unsafe void NativeMemmove(byte* destination, byte* source, ulong length);
        public IntPtr GetBuffer()
        {
            return this.buffer;
        }
        private void SetBuffer(IntPtr value)
        {
            this.buffer = value;
        }
        public int GetCapacity()
        {
            return this.capacity;
        }
        private void SetCapacity(int value)
        {
            this.capacity = value;
        }
        /// <summary>
        /// Two bytes per char, so a capacity of 10 chars reports 20 bytes.
        /// </summary>
        public int GetByteCapacity()
        {
            return StringSource.ToByteCount(this.GetCapacity());
        }
        public int Length
        {
            get
            {
                return this.length;
            }
            private set
            {
                this.length = value;
            }
        }
        /// <summary>
        /// The returned memory is uninitialized and must later be released with
        /// Marshal.FreeHGlobal.
        /// </summary>
        private IntPtr Allocate(int chars)
        {
            return Marshal.AllocHGlobal(StringSource.ToByteCount(chars));
        }
        /// <summary>
        /// Leaves the field pointing at freed memory, so Replace stores the new buffer right after
        /// calling this.
        /// </summary>
        private void FreeBuffer()
        {
            Marshal.FreeHGlobal(this.GetBuffer());
        }


        public void Dispose()
        {
            Marshal.FreeHGlobal(this.GetBuffer());
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Char-pointer arithmetic scales by two, so index 3 reads byte offset 6; an index at or
        /// past Length throws ArgumentOutOfRangeException.
        /// </summary>
        public unsafe char this[int index]
        {
            get
            {
                bool flag = index >= this.Length;
                if (flag)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return *((char*)this.GetBuffer().ToPointer() + index);
            }
            set
            {
                bool flag = index >= this.Length;
                if (flag)
                {
                    throw new ArgumentOutOfRangeException();
                }
                *((char*)this.GetBuffer().ToPointer() + index) = value;
            }
        }
        /// <summary>
        /// Converts the tuple (index, 0) to KIFQ and forwards to the span overload.
        /// </summary>
        public void Insert(char c, int index)
        {
            this.Insert(c, (KIFQ)(index, 0));
        }
        public void Insert(string str, int index)
        {
            this.Insert(str, (KIFQ)(index, 0));
        }
        /// <summary>Puts the character in place of the span; an empty span inserts it.</summary>
        public unsafe void Insert(char c, KIFQ span)
        {
            // The address of parameter c serves as a one-character text; it is valid only while
            // this call runs, and Replace finishes with it before returning.
            this.Replace(&c, 1, span);
        }
        public unsafe void Insert(string str, KIFQ span)
        {
            // Pinning stops the GC from moving the string while Replace reads through the pointer;
            // the pin ends with this block.
            fixed (char* text = str)
            {
                this.Replace(text, str.Length, span);
            }
        }
        /// <summary>
        /// In the default unchecked context, a count above int.MaxValue / 2 wraps to a negative
        /// byte count.
        /// </summary>
        private static int ToByteCount(int chars)
        {
            return chars * 2;
        }
        private unsafe void Replace(char* text, int textLength, KIFQ toReplace)
        {
            // Arguments are bundled so CopyInto can take them by ref in both branches.
            StringSource.ReplaceState state;
            state.toReplace = toReplace;
            state.text = text;
            state.textLength = textLength;
            // Taken before any growth, so in the grow branch src still points at the old block.
            state.src = (char*)this.GetBuffer().ToPointer();
            int num;
            // num is the net change in chars, textLength minus pIFZ; with Length 8, capacity 10,
            // textLength 4 and pIFZ 0, 8 + 4 = 12 exceeds 10 and the grow branch runs.
            bool flag = this.Length + (num = state.textLength - state.toReplace.pIFZ) > this.GetCapacity();
            if (flag)
            {
                // Truncated toward zero, so 10 becomes 15 and 1 stays 1.
                int newCapacity = (int)((float)this.GetCapacity() * 1.5f);
                IntPtr newBuffer = this.Allocate(newCapacity);
                char* newChars = (char*)newBuffer.ToPointer();
                // Moves the chars after the replaced span to just past where the new text will go.
                // With Length 8, DIFX 3, pIFZ 0, textLength 4 and newCapacity 15, it copies 5
                // chars (10 bytes) from old offset 3 to new offset 7, against a limit of 8 chars
                // (16 bytes).
                StringSource.MemoryCopy((void*)(state.src + state.toReplace.DIFX), (void*)(newChars + state.toReplace.DIFX + state.textLength), StringSource.ToByteCount(newCapacity - state.toReplace.DIFX - state.textLength), StringSource.ToByteCount(this.Length - state.toReplace.DIFX - state.toReplace.pIFZ));
                // Must run before FreeBuffer, because CopyInto reads the leading DIFX chars
                // through state.src, which still points into the old block.
                StringSource.CopyInto(newChars, newCapacity, ref state);
                this.FreeBuffer();
                this.SetBuffer(newBuffer);
                this.SetCapacity(newCapacity);
            }
            else
            {
                // Source and destination are the same block here. The leading-chars copy therefore
                // passes identical pointers, and Memmove treats a zero distance as overlap and
                // goes native.
                StringSource.CopyInto(state.src, this.GetCapacity(), ref state);
            }
        }


        /// <summary>
        /// Arguments run source, destination, limit, count. A count above the limit throws
        /// ArgumentOutOfRangeException, and a negative count fails the checked cast with
        /// OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false), SecurityCritical]
        public unsafe static void MemoryCopy(void* source, void* destination, long destinationSizeInBytes, long sourceBytesToCopy)
        {
            bool flag = sourceBytesToCopy > destinationSizeInBytes;
            if (flag)
            {
                throw new ArgumentOutOfRangeException(ULf1(552112));
            }
            StringSource.Memmove((byte*)destination, (byte*)source, checked((ulong)sourceBytesToCopy));
        }

        [SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal unsafe static void Memmove(byte* destination, byte* source, ulong length)
        {
            // Unsigned subtraction is below length only when destination lies inside [source,
            // source + length); with source 100, destination 104 and length 8, 4 < 8 counts as
            // overlap. A destination before source wraps to a huge value and is copied forward
            // here.
            bool overlapping = (ulong)destination - (ulong)source < length;
            if (overlapping)
            {
                StringSource.MemmoveLarge(destination, source, length);
                return;
            }
            // Sizes 0 to 16 are split into 8-, 4-, 2- and 1-byte stores, so 11 bytes become 8 + 2
            // + 1.
            bool small = length <= 16UL;
            if (small)
            {
                switch ((int)length)
                {
                    case 0:
                        return;
                    case 1:
                        *destination = *source;
                        return;
                    case 2:
                        *(short*)destination = *(short*)source;
                        return;
                    case 3:
                        *(short*)destination = *(short*)source;
                        *(destination + 2) = *(source + 2);
                        return;
                    case 4:
                        *(int*)destination = *(int*)source;
                        return;
                    case 5:
                        *(int*)destination = *(int*)source;
                        *(destination + 4) = *(source + 4);
                        return;
                    case 6:
                        *(int*)destination = *(int*)source;
                        *(short*)(destination + 4) = *(short*)(source + 4);
                        return;
                    case 7:
                        *(int*)destination = *(int*)source;
                        *(short*)(destination + 4) = *(short*)(source + 4);
                        *(destination + 6) = *(source + 6);
                        return;
                    case 8:
                        *(long*)destination = *(long*)source;
                        return;
                    case 9:
                        *(long*)destination = *(long*)source;
                        *(destination + 8) = *(source + 8);
                        return;
                    case 10:
                        *(long*)destination = *(long*)source;
                        *(short*)(destination + 8) = *(short*)(source + 8);
                        return;
                    case 11:
                        *(long*)destination = *(long*)source;
                        *(short*)(destination + 8) = *(short*)(source + 8);
                        *(destination + 10) = *(source + 10);
                        return;
                    case 12:
                        *(long*)destination = *(long*)source;
                        *(int*)(destination + 8) = *(int*)(source + 8);
                        return;
                    case 13:
                        *(long*)destination = *(long*)source;
                        *(int*)(destination + 8) = *(int*)(source + 8);
                        *(destination + 12) = *(source + 12);
                        return;
                    case 14:
                        *(long*)destination = *(long*)source;
                        *(int*)(destination + 8) = *(int*)(source + 8);
                        *(short*)(destination + 12) = *(short*)(source + 12);
                        return;
                    case 15:
                        *(long*)destination = *(long*)source;
                        *(int*)(destination + 8) = *(int*)(source + 8);
                        *(short*)(destination + 12) = *(short*)(source + 12);
                        *(destination + 14) = *(source + 14);
                        return;
                    case 16:
                        *(long*)destination = *(long*)source;
                        *(long*)(destination + 8) = *(long*)(source + 8);
                        return;
                }
                return;
            }
            bool large = length >= 512UL;
            if (large)
            {
                StringSource.MemmoveLarge(destination, source, length);
                return;
            }
            // Steps destination up to an 8-byte boundary with at most 7 bytes, which is safe since
            // more than 16 remain. An address ending in 3 takes 1 byte, skips the 2-byte step,
            // then takes 4 bytes.
            if (((nint)destination & 1) != 0)
            {
                *destination = *source;
                source++;
                destination++;
                length -= 1UL;
            }
            if (((nint)destination & 2) != 0)
            {
                *(short*)destination = *(short*)source;
                source += 2;
                destination += 2;
                length -= 2UL;
            }
            if (((nint)destination & 4) != 0)
            {
                *(int*)destination = *(int*)source;
                source += 4;
                destination += 4;
                length -= 4UL;
            }
            // Copies whole 16-byte blocks, then clears the rest using the low bits of length; a
            // remaining 45 gives 2 blocks and a tail of 13 = 8 + 4 + 1.
            ulong blocks = length / 16UL;
            while (blocks > 0UL)
            {
                *(long*)destination = *(long*)source;
                *(long*)(destination + 8) = *(long*)(source + 8);
                destination += 16;
                source += 16;
                blocks -= 1UL;
            }
            if ((length & 8UL) != 0UL)
            {
                *(long*)destination = *(long*)source;
                destination += 8;
                source += 8;
            }
            if ((length & 4UL) != 0UL)
            {
                *(int*)destination = *(int*)source;
                destination += 4;
                source += 4;
            }
            if ((length & 2UL) != 0UL)
            {
                *(short*)destination = *(short*)source;
                destination += 2;
                source += 2;
            }
            if ((length & 1UL) != 0UL)
            {
                *destination = *source;
            }
        }

        /// <summary>
        /// Never inlined, so the native call stays out of Memmove's inlined fast path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        private unsafe static void MemmoveLarge(byte* destination, byte* source, ulong length)
        {
            StringSource.NativeMemmove(destination, source, length);
        }

        /// <summary>
        /// Writes the text at offset DIFX first, then copies the first DIFX chars of src to the
        /// start of destination. A destinationLength of 1 writes only the text's first char, with
        /// no size check.
        /// </summary>
        private static unsafe void CopyInto(char* destination, int destinationLength, ref StringSource.ReplaceState state)
        {
            bool flag = destinationLength == 1;
            if (flag)
            {
                *(destination + state.toReplace.DIFX) = *state.text;
            }
            else
            {
                // The limit is the room from DIFX to the end of destination, in bytes.
                StringSource.MemoryCopy((void*)state.text, (void*)(destination + state.toReplace.DIFX), StringSource.ToByteCount(destinationLength - state.toReplace.DIFX), StringSource.ToByteCount(state.textLength));
            }
            StringSource.MemoryCopy((void*)state.src, (void*)destination, StringSource.ToByteCount(destinationLength), StringSource.ToByteCount(state.toReplace.DIFX));
        }
        /// <summary>
        /// Auto layout lets the runtime order the fields; the struct is used only inside this class
        /// and is never marshaled.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct ReplaceState
        {
            public unsafe char* src;
            public KIFQ toReplace;
            public unsafe char* text;
            public int textLength;
        }
    }
}
