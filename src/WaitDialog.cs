using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fortress.Pronect
{
    /// <summary>
    /// Modal dialog shown during a long operation. One instance serves the whole run: Close hides
    /// a modal form without disposing it, so it can be shown again.
    /// </summary>
    public partial class WaitDialog : Form, IProgress
    {
        private readonly SynchronizationContext _uiContext;

        public WaitDialog()
        {
            InitializeComponent();
            // A form installs its thread's context; posting through it works even while the
            // dialog has no window handle, which it loses when it closes.
            _uiContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Returns at once; the task shows the dialog modally and ends when Close closes it.
        /// </summary>
        public async Task ShowDialogAsync(string text)
        {
            SetProgressText(text);
            await Task.Yield();
            ShowDialog();
        }

        /// <summary>
        /// Can be called from a worker thread.
        /// </summary>
        public void SetProgressText(string text)
        {
            _uiContext.Post(state => lblProgress.Text = text, null);
        }
    }
}
