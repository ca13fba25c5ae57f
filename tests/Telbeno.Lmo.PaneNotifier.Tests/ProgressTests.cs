namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using Telbeno.Lmo.Helper;
    using Telbeno.Lmo.Server;
    using Xunit;

    /// <summary>
    /// The progress window and the marquee progress control, under Xvfb.
    /// </summary>
    public class ProgressTests
    {
        /// <summary>
        /// The progress window's state is returned.
        /// </summary>
        [Fact]
        public void ProgressWindowStateIsReturned()
        {
            // A fresh notifier starts with no progress window open, so the first check must be
            // false before anything is shown.
            RightPaneNotifier notifier = Panes.Notifier();

            Assert.False(notifier.ExecuteCheckProgressBarWindowOpen());
            notifier.PManager.ShowProgressBar("Checking citations");
            Assert.True(notifier.ExecuteCheckProgressBarWindowOpen());
            notifier.PManager.CloseProgressBar();
            Assert.False(notifier.ExecuteCheckProgressBarWindowOpen());
        }

        /// <summary>
        /// The marquee grows a step for each work shown, shrinks a step for each cleared, and is restored by the undo members.
        /// </summary>
        [Fact]
        public void MarqueeGrowsShrinksAndIsRestored()
        {
            RightPaneNotifier notifier = Panes.Notifier();

            // Each show widens the bar by 20 from 100: two shows give 140, one clear takes it back
            // to 120, and only the last shown label is kept.
            MarqueeProgressBarManager.ShowMarqueeProgressControl(false, "Background");
            MarqueeProgressBarManager.ShowMarqueeProgressControl(false, "Citations");
            Assert.Equal(140, MarqueeProgressBarManager.ProgressBar.Width);
            Assert.True(MarqueeProgressBarManager.ProgressBar.Visible);
            Assert.Equal("Citations", MarqueeProgressBarManager.TypeLabel.Text);
            MarqueeProgressBarManager.ClearMarqueeProgressControl();
            Assert.Equal(120, MarqueeProgressBarManager.ProgressBar.Width);
            // Undo resets the width to 100 and hides the bar, however many shows are still
            // counted.
            notifier.ExecuteUndoMarqueeShowProgressBarOnRightPane();
            Assert.Equal(100, MarqueeProgressBarManager.ProgressBar.Width);
            Assert.False(MarqueeProgressBarManager.ProgressBar.Visible);

            MarqueeProgressBarManager.ShowMarqueeProgressControl(false, "Background");
            // After a single show, ClearUndo alone brings the width back to 100.
            MarqueeProgressBarManager.ClearUndoMarqueeProgressControl();
            Assert.Equal(100, MarqueeProgressBarManager.ProgressBar.Width);
        }
    }
}
