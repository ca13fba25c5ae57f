namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using System.Collections.Generic;

    using Telbeno.Lmo.Server;
    using Xunit;

    /// <summary>
    /// The state of the browser tabs, asked of the right pane's handlers.
    /// </summary>
    public class BrowserTabStateTests
    {
        /// <summary>
        /// The handlers' answers are returned, and the actions reach their handlers.
        /// </summary>
        [Fact]
        public void HandlersAnswerForTheBrowserTabs()
        {
            RightPaneNotifier notifier = Panes.Notifier();
            List<string> raised = new List<string>();
            notifier.OnGetCurrentTabGoBackEventHandler += sender => true;
            notifier.OnGetCurrentTabGoForwardEventHandler += sender => true;
            notifier.OnGetCurrentTabUrlEventHandler += sender => "http://127.0.0.1/case";
            notifier.OnGetFaviconUrlEventHandler += sender => "http://127.0.0.1/favicon.ico";
            notifier.OnGetCurrentTabTitleEventHandler += sender => "Roe v. Wade";
            notifier.OnCloseAllTabsEventHandler += sender => raised.Add("close");
            notifier.OnSyncBrowserGadgetsEventHandler += (sender, e) => raised.Add("sync");
            notifier.OnShowSharepointSiteEventHandler += sender => raised.Add("sharepoint");

            Assert.True(notifier.ExecuteGetCurrentTabCanGoBack());
            Assert.True(notifier.ExecuteGetCurrentTabCanGoForward());
            Assert.Equal("http://127.0.0.1/case", notifier.ExecuteGetCurrentTabUrl());
            Assert.Equal("http://127.0.0.1/favicon.ico", notifier.ExecuteGetFaviconUrl());
            Assert.Equal("Roe v. Wade", notifier.ExecuteGetCurrentTabTitle());
            notifier.ExecuteCloseAllTabs();
            notifier.ExecuteSyncBrowserGadgets();
            notifier.ExecuteShowSharepointSite();

            Assert.Equal(new[] { "close", "sync", "sharepoint" }, raised);
            Assert.Equal(Panes.ProgressCommands, Panes.CommandNames);
        }

        /// <summary>
        /// With no handler, each question gets its default answer.
        /// </summary>
        [Fact]
        public void WithoutHandlersTheDefaultsAreReturned()
        {
            RightPaneNotifier notifier = Panes.Notifier();

            Assert.False(notifier.ExecuteGetCurrentTabCanGoBack());
            Assert.False(notifier.ExecuteGetCurrentTabCanGoForward());
            Assert.Equal(string.Empty, notifier.ExecuteGetCurrentTabUrl());
            Assert.Equal(string.Empty, notifier.ExecuteGetFaviconUrl());
            Assert.Equal(string.Empty, notifier.ExecuteGetCurrentTabTitle());
        }
    }
}
