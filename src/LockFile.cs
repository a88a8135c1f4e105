/*
 * Holds exclusive OS file locks by keeping one open, unshared FileStream per filename in a static
 * dictionary, which also serves as the monitor. Lock opens the stream, Unlock and UnlockAll
 * release and dispose it, and WaitForLockAsync retries Lock once a second until a timeout.
 */
using System.Diagnostics;

namespace BackendLauncher
{
    internal static class LockFile
    {
        static Dictionary<string, FileStream> _locks = new();

        public static bool Lock(string filename)
        {
            lock (_locks)
            {
                // A filename this process already holds succeeds again without reopening; keys
                // match only when spelled identically.
                if (_locks.ContainsKey(filename))
                    return true;

                FileStream? fileStream = null;
                try
                {
                    // FileMode.Create truncates the file, and FileShare.None makes the open throw
                    // if another holder exists, which returns false.
                    fileStream = File.Open(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                    fileStream.Lock(0, 0);

                    _locks.Add(filename, fileStream);
                    return true;
                }
                catch
                {
                    fileStream?.Dispose();
                    return false;
                }
            }
        }

        public static void Unlock(string filename)
        {
            lock (_locks)
            {
                if (!_locks.TryGetValue(filename, out var fs))
                    return;

                fs.Unlock(0, 0);
                fs.Dispose();

                _locks.Remove(filename);
            }
        }

        internal static void UnlockAll()
        {
            lock (_locks)
            {
                foreach (var l in _locks)
                {
                    l.Value.Unlock(0, 0);
                    l.Value.Dispose();
                }

                _locks.Clear();
            }
        }

        internal static async Task<bool> WaitForLockAsync(string localLockFile, TimeSpan waitForLockTimeout)
        {
            var stopWatch = Stopwatch.StartNew();

            // A zero timeout returns false without trying; five seconds allows about five
            // attempts.
            while (stopWatch.Elapsed < waitForLockTimeout)
            {
                if (LockFile.Lock(localLockFile))
                    return true;

                await Task.Delay(1000);
            }

            return false;
        }
    }
}
