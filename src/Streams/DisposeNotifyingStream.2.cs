/*
 * Wraps another stream and forwards every read, write, seek, length and capability member to it
 * unchanged. It also reports its own disposal to a callback. The callback receives the wrapper,
 * and the owner can reach the underlying stream through GetWrappedStream.
 */
using System;
using System.IO;

namespace Streams
{
    public class DisposeNotifyingStream : Stream
    {
        readonly Stream innerStream;
        readonly Action<DisposeNotifyingStream> disposeCallback;

        /// <summary>
        /// Neither argument is checked here. A null callback only fails once Dispose runs, after
        /// the inner stream has already been disposed.
        /// </summary>
        public DisposeNotifyingStream(Stream wrappedStream, Action<DisposeNotifyingStream> onDispose)
        {
            innerStream = wrappedStream;
            disposeCallback = onDispose;
        }

        public Stream GetWrappedStream()
        {
            return innerStream;
        }

        /// <summary>
        /// The inner stream is disposed before the callback runs, so the callback receives a
        /// wrapper whose wrapped stream is already closed. No disposed flag is kept, so each call
        /// repeats both steps.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            innerStream.Dispose();
            disposeCallback(this);
        }

        public override void Flush()
        {
            innerStream.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return innerStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            innerStream.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return innerStream.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            innerStream.Write(buffer, offset, count);
        }

        public override bool CanRead
        {
            get { return innerStream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return innerStream.CanSeek; }
        }

        public override bool CanWrite
        {
            get { return innerStream.CanWrite; }
        }

        public override long Length
        {
            get { return innerStream.Length; }
        }

        public override long Position
        {
            get
            {
                return innerStream.Position;
            }
            set
            {
                innerStream.Position = value;
            }
        }
    }
}
