namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.EventsManager;
    using Telbeno.Lmo.Server;
    using Xunit;

    /// <summary>
    /// Commands to the left pane over the pipe, and broadcasts.
    /// </summary>
    public class LeftPaneTests
    {
        /// <summary>
        /// Each command reaches the left pane stand-in with its arguments.
        /// </summary>
        [Fact]
        public void CommandsReachTheLeftPaneWithTheirArguments()
        {
            RightPaneNotifier notifier = Panes.Notifier();
            Guid tab = Guid.NewGuid();
            Citation citation = new Citation { Display = "410 U.S. 113", Signal = 3, Offsets = new[] { new CitationOffset { WordStoryType = new WordStory { WordStoryType = WordStoryType.Footnotes } } } };

            // The calls are made in the same order as the expected command list.
            notifier.TabChanged("http://127.0.0.1/a", tab);
            notifier.UrlChanged("http://127.0.0.1/b", tab);
            notifier.UpdateTheme();
            notifier.OnTabCountChanged(4);
            notifier.ValidationTabClosed();
            notifier.CloseCustomTaskPane();
            notifier.ExecuteInsertCitation();
            notifier.IndicateCitation(citation);
            notifier.UndoIndicateCitation();
            notifier.ShowProgressBarOnLeftPane();
            notifier.HideProgressBarOnLeftPane();

            // "Prgress" is the command name exactly as it is sent, and the comparison depends on
            // that spelling.
            Assert.Equal(
                new[] { "ExecuteTabChanged", "ExecuteUrlChanged", "ExecuteUpdateTheme", "ExecuteOnTabCountChanged", "ExecuteValidationTabClosed", "ExecuteCloseCustomTaskPane", "ExecuteInsertCitation", "ExecuteIndicateCitation", "ExecuteUndoIndicateCitation", "ExecuteShowPrgressBarOnLeftPane", "ExecuteHideProgressBarOnLeftPane" },
                Panes.CommandNames);
            Assert.Equal(new object[] { "http://127.0.0.1/a", tab }, Panes.Commands[0].Value);
            Assert.Equal(new object[] { "http://127.0.0.1/b", tab }, Panes.Commands[1].Value);
            Assert.Equal(new object[] { 4 }, Panes.Commands[3].Value);
            // This checks that the nested offset's story type reaches the left pane, not only the
            // top-level fields.
            Citation sent = (Citation)Panes.Commands[7].Value.Single();
            Assert.Equal("410 U.S. 113", sent.Display);
            Assert.Equal(WordStoryType.Footnotes, sent.Offsets.Single().WordStoryType.WordStoryType);
        }

        /// <summary>
        /// A left pane that can't be reached throws to the caller.
        /// </summary>
        [Fact]
        public void AnUnreachableLeftPaneThrows()
        {
            // Nothing listens on this pipe name, so the first command fails with a
            // TimeoutException.
            RightPaneNotifier notifier = new RightPaneNotifier(IntPtr.Zero, "NoLeftPaneListens", null);

            Assert.Throws<TimeoutException>(() => notifier.UpdateTheme());
        }

        /// <summary>
        /// The pinned items handlers are raised, and the pinned items commands reach the left pane.
        /// </summary>
        [Fact]
        public void PinnedItemsRaiseHandlersAndReachTheLeftPane()
        {
            RightPaneNotifier notifier = Panes.Notifier();
            Guid documentId = Guid.NewGuid();
            List<string> raised = new List<string>();
            notifier.OnShowPinnedItemsEventHandler += (sender, e) => raised.Add("list focus " + e.BringToFocus);
            notifier.OnShowPinnedItemsCountEventHandler += (sender, e) => raised.Add("count");
            notifier.OnClosePinnedItemsTabRibbonEventHandler += (sender, e) => raised.Add("close ribbon");

            // With no argument, BringToFocus defaults to true.
            notifier.ExecuteShowPinnedItemList();
            notifier.ExecuteShowPinnedItemList(false);
            notifier.ExecuteShowPinnedItemCount();
            notifier.ExecuteClosePinnedItemsTabRibbon();
            notifier.OnPinnedItemCountChanged(3);
            notifier.OnGetPinnedItemCount(documentId);
            notifier.OnSendMailOptionChanged("Single");
            notifier.EmbedPinnedItems(documentId, "Brief");
            // ClosePinnedItemsTab and PinnedTabClosed send the same command. The first sends no
            // arguments and the second sends the count.
            notifier.ClosePinnedItemsTab();
            notifier.PinnedTabClosed(2);

            Assert.Equal(new[] { "list focus True", "list focus False", "count", "close ribbon" }, raised);
            Assert.Equal(
                new[] { "ExecuteShowPrgressBarOnLeftPane", "ExecuteHideProgressBarOnLeftPane", "ExecuteHideProgressBarOnLeftPane", "ExecuteOnPinnedItemCountChanged", "ExecuteOnGetPinnedItemCount", "ExecuteOnSendMailOptionChanged", "ExecuteEmbedPinnedItems", "ExecuteClosePinnedItemsTab", "ExecuteClosePinnedItemsTab" },
                Panes.CommandNames);
            Assert.Equal(new object[] { 3 }, Panes.Commands[3].Value);
            Assert.Equal(new object[] { documentId }, Panes.Commands[4].Value);
            Assert.Equal(new object[] { "Single" }, Panes.Commands[5].Value);
            Assert.Equal(new object[] { documentId, "Brief" }, Panes.Commands[6].Value);
            Assert.Empty(Panes.Commands[7].Value);
            Assert.Equal(new object[] { 2 }, Panes.Commands[8].Value);
        }

        /// <summary>
        /// Broadcasts reach the listeners registered for them, and the pane manager hears that the research browser loaded.
        /// </summary>
        [Fact]
        public void BroadcastsReachRegisteredListeners()
        {
            PaneManager paneManager = new PaneManager();
            // A pane manager of the test's own is passed in so its load count can be read.
            RightPaneNotifier notifier = Panes.Notifier(paneManager);
            List<object[]> copies = new List<object[]>();
            int loads = 0;
            Mediator.Current.Register("ExecutePerformCopy", args => copies.Add(args));
            Mediator.Current.Register("ExecuteRBLoadComplete", args => loads++);

            notifier.PerformCopy(2, "the court held", "410 U.S. 113");
            // One broadcast reaches both the Mediator listener and the pane manager.
            notifier.ExecuteBroadCastRBLoadComplete();

            Assert.Equal(new object[] { 2, "the court held", "410 U.S. 113" }, copies.Single());
            Assert.Equal(1, loads);
            Assert.Equal(1, paneManager.Loads);
        }
    }
}
