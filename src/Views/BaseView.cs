/*
 * Form base that disposes itself after closing and whose Busy flag toggles the wait cursor and
 * control enabling.
 */
namespace BackendLauncher.Views
{
    public class BaseView : Form
    {
        private bool _isBusy;

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            this.Dispose(true);
        }

        public virtual bool Busy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                this.UseWaitCursor = value;
                // Only direct child controls are toggled.
                foreach (Control control in this.Controls)
                {
                    control.Enabled = !value;
                }
            }
        }
    }
}
