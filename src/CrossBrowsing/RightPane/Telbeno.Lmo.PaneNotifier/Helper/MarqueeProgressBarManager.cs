namespace Telbeno.Lmo.Helper
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The marquee progress bar that the right pane hosts, with a label of the work it shows.
    /// It grows by one step for each work started and shrinks by one for each work done.
    /// </summary>
    public static class MarqueeProgressBarManager
    {
        /// <summary>
        /// The original length of the bar.
        /// </summary>
        private const int OriginalWidth = 100;

        /// <summary>
        /// The length of one step.
        /// </summary>
        private const int StepWidth = 20;

        /// <summary>
        /// The bar, once made.
        /// </summary>
        private static ProgressBar progressBar;

        /// <summary>
        /// The label, once made.
        /// </summary>
        private static Label typeLabel;

        /// <summary>
        /// Gets or sets a value indicating whether the background operations are to stop.
        /// </summary>
        public static bool CancelBackgroundOperations { get; set; }

        /// <summary>
        /// Gets or sets the status of the background operations.
        /// </summary>
        public static string Status { get; set; }

        /// <summary>
        /// Gets the bar, hidden until a work shows it.
        /// </summary>
        public static ProgressBar ProgressBar
        {
            get
            {
                if (progressBar == null)
                {
                    progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, Width = OriginalWidth, Visible = false };
                }

                return progressBar;
            }
        }

        /// <summary>
        /// Gets the label of the work that the bar shows.
        /// </summary>
        public static Label TypeLabel
        {
            get
            {
                if (typeLabel == null)
                {
                    typeLabel = new Label { AutoSize = true };
                }

                return typeLabel;
            }
        }

        /// <summary>
        /// Lengthens the bar by one step and shows it with the type of the work.
        /// </summary>
        /// <param name="cancelBackgroundOperations">whether the background operations are to stop</param>
        /// <param name="type">type of the work</param>
        public static void ShowMarqueeProgressControl(bool cancelBackgroundOperations, string type)
        {
            CancelBackgroundOperations = cancelBackgroundOperations;
            ProgressBar.Width += StepWidth;
            ProgressBar.Visible = true;
            TypeLabel.Text = type;
        }

        /// <summary>
        /// Restores the original length of the bar.
        /// </summary>
        /// <param name="cancelBackgroundOperations">whether the background operations are to stop</param>
        public static void UndoMarqueeProgressControl(bool cancelBackgroundOperations)
        {
            CancelBackgroundOperations = cancelBackgroundOperations;
            ClearUndoMarqueeProgressControl();
        }

        /// <summary>
        /// Shortens the bar by one step; back at its original length, it is hidden.
        /// </summary>
        public static void ClearMarqueeProgressControl()
        {
            ProgressBar.Width = Math.Max(OriginalWidth, ProgressBar.Width - StepWidth);
            ProgressBar.Visible = ProgressBar.Width > OriginalWidth;
        }

        /// <summary>
        /// Restores the original length of the bar and hides it.
        /// </summary>
        public static void ClearUndoMarqueeProgressControl()
        {
            ProgressBar.Width = OriginalWidth;
            ProgressBar.Visible = false;
            TypeLabel.Text = string.Empty;
        }
    }
}
