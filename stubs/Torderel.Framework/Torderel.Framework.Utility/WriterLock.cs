// Stand-in for Torderel.Framework (utility): holds the writer lock of a ReaderWriterLock for the
// lifetime of a using block.
using System;
using System.Threading;

namespace Torderel.Framework.Utility
{
    public sealed class WriterLock : IDisposable
    {
        private readonly ReaderWriterLock _lock;

        public WriterLock(ReaderWriterLock readerWriterLock)
        {
            _lock = readerWriterLock;
            _lock.AcquireWriterLock(Timeout.Infinite);
        }

        public void Dispose()
        {
            _lock.ReleaseWriterLock();
        }
    }
}
