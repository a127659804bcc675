/*
 * Wraps a stream and passes every read, write, seek, length and capability call straight to it.
 * The only added behaviour is on disposal, when the wrapper disposes the inner stream and then
 * calls back the owner with itself. The owner can therefore learn when a stream it handed out has
 * been closed.
 */
using System;
using System.IO;

namespace Basic.IO
{
    public class NotifyingStream : Stream
    {
        private readonly Stream innerStream;

        private readonly Action<NotifyingStream> disposeCallback;

        public Stream GetInnerStream()
        {
            return innerStream;
        }

        private Action<NotifyingStream> GetDisposeCallback()
        {
            return disposeCallback;
        }

        public NotifyingStream(Stream a, Action<NotifyingStream> b)
        {
            innerStream = a;
            disposeCallback = b;
        }

        /// <summary>
        /// The disposing flag is ignored, and the inner stream is already disposed when the
        /// callback runs, so the callback must not use it. Nothing records that disposal happened,
        /// so each call repeats both steps.
        /// </summary>
        protected override void Dispose(bool a)
        {
            GetInnerStream().Dispose();
            GetDisposeCallback().Invoke(this);
        }

        public override void Flush()
        {
            GetInnerStream().Flush();
        }

        public override long Seek(long a, SeekOrigin b)
        {
            return GetInnerStream().Seek(a, b);
        }

        public override void SetLength(long a)
        {
            GetInnerStream().SetLength(a);
        }

        public override int Read(byte[] a, int b, int c)
        {
            return GetInnerStream().Read(a, b, c);
        }

        public override void Write(byte[] a, int b, int c)
        {
            GetInnerStream().Write(a, b, c);
        }

        /// <summary>
        /// Capabilities mirror the inner stream, so if the inner stream cannot seek, Seek, Length
        /// and Position fail just as they do on the inner stream.
        /// </summary>
        public override bool CanRead
        {
            get
            {
                return GetInnerStream().CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return GetInnerStream().CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return GetInnerStream().CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                return GetInnerStream().Length;
            }
        }

        public override long Position
        {
            get
            {
                return GetInnerStream().Position;
            }

            set
            {
                GetInnerStream().Position = value;
            }
        }
    }
}
