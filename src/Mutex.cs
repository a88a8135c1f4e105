using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BackendLauncher
{
    /// <summary>
    /// Mutex is helper class to prevent running second instance of the application.
    /// </summary>
    internal class Mutex : IDisposable
    {
        /// <summary>
        /// One event name per machine session; every copy of the program shares it, which decides
        /// which copy is first.
        /// </summary>
        private static Mutex gInstance = new Mutex("{8970CC9A-B8B7-4DA8-A04F-375866021976}");

        public static Mutex Default => gInstance;

        [DllImport("User32.dll", EntryPoint = "ShowWindow", SetLastError = true)]
        internal static extern bool ShowWindow(IntPtr hwnd, int state);

        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow", SetLastError = true)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        private EventWaitHandle? _eventHandle;

        public Mutex(string eventName)
        {
            // An existing event means another copy created it, so this copy is not the first one.
            if (EventWaitHandle.TryOpenExisting(eventName, out var eventHandle))
            {
                _eventHandle = eventHandle;
                this.IsFirstInstance = false;
            }
            else
            {
                // Auto-reset: a successful wait on Signal clears it, so each activation is seen
                // once.
                _eventHandle = new EventWaitHandle(false, EventResetMode.AutoReset, eventName);
                this.IsFirstInstance = true;
            }
        }

        ~Mutex()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            _eventHandle?.Dispose();
            _eventHandle = null;
        }

        /// <summary>
        /// Returns <see langword="true"/> if the current application
        /// is the first instance.
        /// </summary>
        public bool IsFirstInstance { get; private set; }

        /// <summary>
        /// Gets or sets the value of the <see cref="EventWaitHandle" /> object used by
        /// the current mutex.
        /// </summary>
        /// <remarks>
        /// A "signaled" value indicates the other instance has been activated.
        /// </remarks>
        /// <value>
        /// <see langword="true"/> to signal; otherwise <see langword="false"/>.
        /// </value>
        public bool Signal
        {
            get
            {
                // Zero timeout polls without blocking; reading true also consumes the signal.
                return _eventHandle?.WaitOne(0, false) ?? false;
            }
            set
            {
                if (value)
                {
                    _eventHandle?.Set();
                }
                else
                {
                    _eventHandle?.Reset();
                }
            }
        }

        /// <summary>
        /// Signals the other running instance and brings its main window to the foreground.
        /// </summary>
        public void ActivateOtherInstance()
        {
            var currentProcess = Process.GetCurrentProcess();

            // Only a process with a main window can be brought forward, so windowless copies,
            // including this one, are skipped.
            var otherInstance = Process.GetProcessesByName(currentProcess.ProcessName)
                .FirstOrDefault(process => process != currentProcess && process.MainWindowHandle != IntPtr.Zero);

            if (otherInstance != null)
            {
                this.Signal = true;

                // Show state 10 shows the window in its default state, so a minimized window is
                // restored before it is brought forward.
                Mutex.ShowWindow(otherInstance.MainWindowHandle, 10);
                Mutex.SetForegroundWindow(otherInstance.MainWindowHandle);
            }
        }
    }
}
