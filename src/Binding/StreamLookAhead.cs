using System;
using System.IO;

namespace LansaNix.Binding
{
    // Sometimes it may be necessary to go through a stream's
    // data without actually moving the stream's position.
    // This helper class provides such functionality.
    // In order to use it simply wrap the stream in a using statement.
    class StreamLookAhead : IDisposable
    {
        /// <summary>
        /// Records the current position. The stream must support seeking, since Dispose sets
        /// Position back.
        /// </summary>
        internal StreamLookAhead(Stream stream)
        {
            Stream = stream;
            InitialPosition = stream.Position;

            Disposed = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Restores the position only once, and only on an explicit Dispose, not from
            // finalization.
            if (disposing && !Disposed)
            {
                // Restore the position of the stream to its original value.
                Stream.Position = InitialPosition;

                Disposed = true;
            }
        }

        private long InitialPosition;
        private Stream Stream;
        private bool Disposed;
    }
}
