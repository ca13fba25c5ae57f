namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.Server;
    using Xunit;

    /// <summary>
    /// Jobs 1 and 6 to 11: the document, and the research events logged as the right pane asks for things.
    /// </summary>
    public class EventLogTests
    {
        /// <summary>
        /// The document is stored with an Init event; set again, it keeps its Init event; an empty id changes nothing.
        /// </summary>
        [Fact]
        public void SetDocumentPropertiesStoresTheDocumentAndKeepsItsInitEvent()
        {
            Guid documentId = Guid.NewGuid();
            RightPaneNotifier first = Panes.Notifier();
            // The same document id is set twice. The second call keeps the first Init event but
            // overwrites the stored name.
            first.ExecuteSetDocumentProperties(new DocumentProperties { DocumentId = documentId, Name = "Brief.docx" });
            RightPaneNotifier again = Panes.Notifier();
            again.ExecuteSetDocumentProperties(new DocumentProperties { DocumentId = documentId, Name = "Brief v2.docx" });
            RightPaneNotifier workbook = Panes.Notifier();
            workbook.ExecuteSetDocumentProperties(new DocumentProperties { DocumentId = Guid.NewGuid(), Name = "Costs.xlsx", AppType = OfficeAppType.Excel });

            Panes.AssertEvent(first.InitEventId, "Init", Guid.Empty);
            Assert.Equal("1", (string)Panes.Event(first.InitEventId).Attribute("ExcelOpened"));
            Assert.Equal("0", (string)Panes.Event(workbook.InitEventId).Attribute("ExcelOpened"));
            Assert.Equal(first.InitEventId, again.InitEventId);
            XElement document = Panes.Storage().Descendants("Document").Single(d => (Guid)d.Attribute("Id") == documentId);
            Assert.Equal("Brief v2.docx", (string)document.Attribute("Name"));

            // The storage is compared as text. An empty DocumentId must leave the file untouched
            // and the Init id empty.
            string before = Panes.Storage().ToString();
            RightPaneNotifier unsaved = Panes.Notifier();
            unsaved.ExecuteSetDocumentProperties(new DocumentProperties { Name = "Unsaved.docx" });
            Assert.Equal(Guid.Empty, unsaved.InitEventId);
            Assert.Equal(before, Panes.Storage().ToString());
        }

        /// <summary>
        /// The document tools event is stored under the given parent.
        /// </summary>
        [Fact]
        public void DocumentToolsEventIsStoredUnderItsParent()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            Guid documentTools = Guid.NewGuid();

            // The event is stored under the id that is passed in, not under the document's Init
            // event.
            notifier.ExecuteLogGetDocumentEvent("Roe v. Wade", "http://127.0.0.1/roe", documentTools);

            XElement stored = Panes.Storage().Descendants("Event").Single(e => (Guid)e.Attribute("ParentId") == documentTools);
            Assert.Equal("DocumentToolsClipping", (string)stored.Attribute("Action"));
            Assert.Equal("http://127.0.0.1/roe", (string)stored.Attribute("Link"));
        }

        /// <summary>
        /// Search, suggest and entity click reach their handlers with the logged event as parent;
        /// the research browser URL goes to search when it has a search option, else to the URL tab.
        /// </summary>
        [Fact]
        public void SearchSuggestAndEntityClickReachTheirHandlersUnderALoggedEvent()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            List<BrowserGadgetEventArgs> received = new List<BrowserGadgetEventArgs>();
            string option = null;
            string entityType = null;
            notifier.OnSearchEventHandler += (sender, e, selected) => { received.Add(e); option = selected; };
            notifier.OnSuggestEventHandler += (sender, e) => received.Add(e);
            notifier.OnEntityClickHandler += (sender, e, type) => { received.Add(e); entityType = type; };

            notifier.ExecuteSearch("adverse possession", "Cases");
            notifier.ExecuteSuggest("easement");
            notifier.ExecuteEntityClick("Baker LLP", "Firm");

            Assert.Equal(new[] { "adverse possession", "easement", "Baker LLP" }, received.Select(e => e.SearchText));
            Assert.Equal("Cases", option);
            Assert.Equal("Firm", entityType);
            Panes.AssertEvent(received[0].ParentEventId, "Search", notifier.InitEventId);
            Panes.AssertEvent(received[1].ParentEventId, "Suggest", notifier.InitEventId);
            // An entity click is logged with the action "BackgroundCitations".
            Panes.AssertEvent(received[2].ParentEventId, "BackgroundCitations", notifier.InitEventId);
            // Each request sends the left pane one show/hide progress pair, so three requests give
            // three pairs in that order.
            Assert.Equal(Panes.ProgressCommands.Concat(Panes.ProgressCommands).Concat(Panes.ProgressCommands), Panes.CommandNames);

            notifier.OnShowGenericUrlEventHandler += (sender, e) => received.Add(e);
            // With a search option, the URL goes through the search handler, which updates the
            // option. Without one, it goes to the generic URL handler. Both append to received, so
            // Skip(3) gets them in call order.
            notifier.ExecuteShowResearchBrowserUrl(new BrowserGadgetEventArgs { SearchText = "tort", SelectedOptionForSearchRB = "Commentary" });
            notifier.ExecuteShowResearchBrowserUrl(new BrowserGadgetEventArgs { SearchText = "Research browser" });
            Assert.Equal("Commentary", option);
            Assert.Equal(new[] { "tort", "Research browser" }, received.Skip(3).Select(e => e.SearchText));
        }

        /// <summary>
        /// Each precedents mode reaches the handler under its logged event; blank text does nothing.
        /// </summary>
        [Fact]
        public void PrecedentsReachTheHandlerInTheirModeAndBlankTextDoesNothing()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            List<BrowserGadgetEventArgs> received = new List<BrowserGadgetEventArgs>();
            notifier.OnShowPrecedentsEventHandler += (sender, criteria, e) => received.Add(e);

            // Whitespace-only text raises no handler and sends no progress commands.
            notifier.ExecuteShowPrecedents("  ", new PrecedentSearchCriteria());
            Assert.Empty(received);
            Assert.Empty(Panes.CommandNames);

            notifier.ExecuteShowPrecedents("The lessee shall repair.", new PrecedentSearchCriteria { PrecedentMode = PrecedentsMode.CaseMode });
            notifier.ExecuteShowPrecedents("The lessee shall repair.", new PrecedentSearchCriteria { PrecedentMode = PrecedentsMode.FormsPrecedents });

            // The FormsPrecedents mode reaches the handler under the gadget name
            // "SamplesAndForms".
            Assert.Equal(new[] { "CaseMode", "SamplesAndForms" }, received.Select(e => e.GadgetName));
            Panes.AssertEvent(received[0].ParentEventId, "CaseModeQuery", notifier.InitEventId);
            Panes.AssertEvent(received[1].ParentEventId, "FormsPrecedentsMode", notifier.InitEventId);
            // CurrentOperation holds whatever the last call set.
            Assert.Equal("Forms and Precedents Mode", notifier.Document.CurrentOperation);
            Assert.Equal(Panes.ProgressCommands.Concat(Panes.ProgressCommands), Panes.CommandNames);
        }

        /// <summary>
        /// The citator report reaches the handler under an event whose parent follows the last document operation.
        /// </summary>
        [Fact]
        public void CitatorReportIsLoggedUnderTheLastDocumentOperation()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            Citation citation = new Citation { Display = "410 U.S. 113", ShepardReportUrl = "http://127.0.0.1/roe/report" };
            Context context = new Context();
            List<BrowserGadgetEventArgs> received = new List<BrowserGadgetEventArgs>();
            notifier.OnShowShepardReportEventHandler += (sender, e) => received.Add(e);
            // The three ids are distinct, so each parent event can be told apart.
            notifier.BackgroundEventId = Guid.NewGuid();
            notifier.PullCitationsEventId = Guid.NewGuid();
            notifier.ShepardizeEventId = Guid.NewGuid();

            // LastDocumentOperation picks the parent. Background goes to BackgroundEventId,
            // PullCitations to PullCitationsEventId, and CheckedCitedDoc to ShepardizeEventId.
            foreach (DocumentOperation operation in new[] { DocumentOperation.Background, DocumentOperation.PullCitations, DocumentOperation.CheckedCitedDoc })
            {
                notifier.LastDocumentOperation = operation;
                notifier.ExecuteShowShepardReports(citation, context);
            }

            Assert.All(received, e => Assert.Equal("http://127.0.0.1/roe/report", e.TabLink));
            Panes.AssertEvent(received[0].ParentEventId, "CitatorReport", notifier.BackgroundEventId);
            Panes.AssertEvent(received[1].ParentEventId, "CitatorReport", notifier.PullCitationsEventId);
            Panes.AssertEvent(received[2].ParentEventId, "CitatorReport", notifier.ShepardizeEventId);
            // The context passed in replaces the notifier's context.
            Assert.Same(context, notifier.Context);

            // A null citation raises nothing, so the count stays at 3.
            notifier.ExecuteShowShepardReports(null, context);
            Assert.Equal(3, received.Count);
        }

        /// <summary>
        /// The generic URL reaches the handler with its tab name, under a logged event.
        /// </summary>
        [Fact]
        public void GenericUrlReachesTheHandlerUnderALoggedEvent()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            // The parent is BackgroundEventId. It is set to a fresh id so the stored parent can be
            // matched.
            notifier.BackgroundEventId = Guid.NewGuid();
            BrowserGadgetEventArgs received = null;
            notifier.OnShowGenericUrlEventHandler += (sender, e) => received = e;

            notifier.ExecuteShowGenericUrl("http://127.0.0.1/summary.pdf", "Summary", "caseName");

            Assert.Equal("http://127.0.0.1/summary.pdf", received.TabLink);
            Assert.Equal("Summary", received.SearchText);
            Panes.AssertEvent(received.ParentEventId, "OpenGenericURLInTab", notifier.BackgroundEventId);
        }

        /// <summary>
        /// The handler gets the entity type that the entity's type names; a company with a URL is CompanyUrl.
        /// </summary>
        [Fact]
        public void EntityDataReachesTheHandlerWithItsEntityType()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            List<EntityType> types = new List<EntityType>();
            BrowserGadgetEventArgs last = null;
            notifier.OnShowEntityEventHandler += (sender, e, type) => { types.Add(type); last = e; };
            // The names include one type that is not recognised; it is listed last.
            string[] names = { "Firm", "Company", "Attorney", "Judge", "Organization", "TermOfArt", "Person", "Vessel" };

            foreach (string name in names)
            {
                notifier.ExecuteShowEntityData(new Entity { Display = "Baker", EntityType = name }, new Context());
            }

            // A company that has a Companyurl becomes CompanyUrl instead of Company.
            notifier.ExecuteShowEntityData(new Entity { Display = "Acme", EntityType = "Company", Companyurl = "http://127.0.0.1/acme" }, new Context());

            // Eight names plus the company with a URL give nine types. Vessel falls back to
            // TermOfArt.
            Assert.Equal(new[] { "Firm", "Company", "Attorney", "Judge", "Organization", "TermOfArt", "Person", "TermOfArt", "CompanyUrl" }, types.Select(t => t.ToString()));
            Panes.AssertEvent(last.ParentEventId, "ShowEntity", notifier.BackgroundEventId);
            Assert.Throws<ArgumentNullException>(() => notifier.ExecuteShowEntityData(null, new Context()));
        }

        /// <summary>
        /// The page of the link is downloaded and its title handed on.
        /// </summary>
        [Fact]
        public void OpenLinkHandsOnThePageTitle()
        {
            // Opening a link needs no registered document.
            RightPaneNotifier notifier = Panes.Notifier();
            BrowserGadgetEventArgs received = null;
            notifier.OnOpenLinkEventHandler += (sender, e) => received = e;
            using (HttpListener listener = new HttpListener())
            {
                // HttpListener prefixes must end with "/". The port must be free on the test
                // machine.
                listener.Prefixes.Add("http://127.0.0.1:8766/");
                listener.Start();
                // GetContext blocks until the request arrives, so this task serves exactly one
                // request and then stops.
                Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] page = Encoding.UTF8.GetBytes("<html><head><TITLE>\n Smith v. Jones </title></head><body>Held.</body></html>");
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                });

                // The listener is disposed when this block ends, so the page must be fetched
                // before the call returns.
                notifier.ExecuteOpenLinkOnRightPane("http://127.0.0.1:8766/smith");
            }

            // The title tag is matched in any case. Leading whitespace is removed and the trailing
            // space is kept.
            Assert.Equal("Smith v. Jones ", received.SearchText);
            Assert.Equal("http://127.0.0.1:8766/smith", received.TabLink);
            Assert.Equal(BrowserUrlType.WebSite, received.BrowserDataType);
            Assert.Equal(Panes.ProgressCommands, Panes.CommandNames);
        }
    }
}
