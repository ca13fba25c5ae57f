namespace Telbeno.Lmo.Helper
{
    using System.Windows.Forms;

    /// <summary>
    /// A small window with a marquee progress bar, shown while the right pane works.
    /// </summary>
    public class ProgressBarManger
    {
        /// <summary>
        /// The progress window, while it is open.
        /// </summary>
        private Form progressWindow;

        /// <summary>
        /// Gets a value indicating whether the progress window is open.
        /// </summary>
        public bool isProgressBarOpen
        {
            get { return this.progressWindow != null && this.progressWindow.Visible; }
        }

        /// <summary>
        /// Opens the progress window.
        /// </summary>
        /// <param name="message">message shown in its title</param>
        public void ShowProgressBar(string message)
        {
            if (this.progressWindow == null)
            {
                this.progressWindow = new Form { FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen, Width = 300, Height = 80 };
                this.progressWindow.Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
            }

            this.progressWindow.Text = message;
            this.progressWindow.Show();
        }

        /// <summary>
        /// Closes the progress window.
        /// </summary>
        public void CloseProgressBar()
        {
            if (this.progressWindow != null)
            {
                this.progressWindow.Close();
                this.progressWindow = null;
            }
        }
    }
}
