/*
 * Gives async code mutual exclusion: LockAsync waits on a one-slot semaphore and returns a handle
 * whose Dispose frees the slot, so the lock is held inside a using block.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.AMCIPConfig.Contracts.Common
{
    public sealed class AsyncLock: IDisposable
    {
        private readonly SemaphoreSlim _semaphore;

        public AsyncLock()
        {
            _semaphore = new SemaphoreSlim(1, 1);
        }

        public bool IsLocked
        {
            // Zero means the single slot is taken by a holder that has not yet disposed its
            // handle.
            get { return _semaphore.CurrentCount == 0; }
        }

        public async Task<IDisposable> LockAsync(
            CancellationToken cancellationToken = default)
        {
            // If the token is cancelled, this throws and no handle is returned, so nothing needs
            // releasing.
            await _semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            // Dispose each returned handle exactly once, since every Dispose calls Release again.
            return new ReleaseLock(() => _semaphore.Release());
        }

        #region IDisposable Members

        public void Dispose()
        {
            _semaphore?.Dispose();
        }

        #endregion

        private class ReleaseLock: IDisposable
        {
            private readonly Action _action;

            public ReleaseLock(Action action)
            {
                _action = action ?? throw new ArgumentNullException(nameof(action));
            }

            #region IDisposable Members

            public void Dispose()
            {
                _action.Invoke();
            }

            #endregion
        }
    }
}
