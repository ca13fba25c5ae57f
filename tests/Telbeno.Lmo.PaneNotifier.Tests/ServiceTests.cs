namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Linq;

    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.ExceptionHandler;
    using Telbeno.Lmo.Server;
    using Xunit;

    /// <summary>
    /// Citations and gadget pages from the research service stand-in.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// The document's text reaches the service, its count comes back, and the operation is logged under the init event.
        /// </summary>
        [Fact]
        public void GetCitationsCountsTheCitationsOfTheTextAndLogsTheOperation()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            int progress = 0;
            worker.ProgressChanged += (sender, e) => progress = e.ProgressPercentage;

            // The sample text holds three citations, so the count comes back as the string "3" and
            // the worker reports 100 at the end.
            string result = Panes.Pumping(notifier, () => notifier.ExecuteGetCitations("See 410 U.S. 113, 347 U.S. 483 and 5 F.3d 12.", DocumentOperation.Background, worker));

            Assert.Equal("3", result);
            Assert.Equal(100, progress);
            Panes.AssertEvent(notifier.BackgroundEventId, "BackgroundCitations", notifier.InitEventId);
        }

        /// <summary>
        /// A service that can't be reached, and one that answers with an error, reach the caller as their own exceptions.
        /// </summary>
        [Fact]
        public void ServiceFailuresReachTheCaller()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            // A null worker is accepted; the run simply reports no progress.
            Func<string> check = () => Panes.Pumping(notifier, () => notifier.ExecuteGetCitations("410 U.S. 113", DocumentOperation.CheckedCitedDoc, null));

            // Failures surface wrapped in AggregateException. The inner type tells them apart: a
            // port with nothing listening gives TelbenoServiceException.
            Panes.WithSetting("ServiceAddress", "http://127.0.0.1:1/", () => Assert.IsType<TelbenoServiceException>(Assert.Throws<AggregateException>(check).InnerException));
            // A server that answers with an error gives ServerException instead.
            Panes.WithSetting("ServiceAddress", "http://127.0.0.1:8765/missing/", () => Assert.IsType<ServerException>(Assert.Throws<AggregateException>(check).InnerException));
        }

        /// <summary>
        /// Each operation is named for instrumentation and logged under the init event.
        /// </summary>
        [Fact]
        public void InstrumentationNamesEachOperationAndLogsIt()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            Func<DocumentOperation, string> run = operation => Panes.Pumping(notifier, () => notifier.ExecuteGetCitationsInstrumentation("text", operation, null));

            Assert.Equal("Background", run(DocumentOperation.Background));
            Panes.AssertEvent(notifier.BackgroundEventId, "BackgroundCitations", notifier.InitEventId);
            Assert.Equal("shep", run(DocumentOperation.CheckedCitedDoc));
            Panes.AssertEvent(notifier.ShepardizeEventId, "ShepardizeHeader", notifier.InitEventId);
            // PullCitations asserts no logged event, only that it becomes the last document
            // operation.
            Assert.Equal("Citation", run(DocumentOperation.PullCitations));
            Assert.Equal(DocumentOperation.PullCitations, notifier.LastDocumentOperation);
        }

        /// <summary>
        /// A search page is filled with the service's data, its images encoded; text with no words has no data.
        /// </summary>
        [Fact]
        public void SearchPageIsFilledFromTheService()
        {
            RightPaneNotifier notifier = Panes.Notifier();

            XElement page = notifier.ReadConfigNodes("adverse possession", "Search").Root;

            XElement[] gadgets = page.Elements("Gadget").ToArray();
            Assert.Equal("adverse possession", (string)gadgets[0].Attribute("Title"));
            // The summary counts the words of the search text and adds the jurisdiction: two words
            // in US-FED.
            Assert.Equal("2 words in US-FED", (string)gadgets[0].Attribute("Summary"));
            // Spaces in the title are encoded as "+" in the gadget's query.
            Assert.Equal("query?page=Search&Title=adverse+possession", (string)gadgets[0].Attribute("Url"));
            Assert.StartsWith("iVBORw0KGgo", (string)gadgets[0].Attribute("Image"));
            Assert.Equal("Precedents for adverse possession", (string)gadgets[1].Attribute("Title"));
            // Text with no words gives a null page rather than an empty one.
            Assert.Null(notifier.ReadConfigNodes(" ? ", "Search"));
        }

        /// <summary>
        /// The report and entity pages come from the context; a new page has no data; an unknown page is null.
        /// </summary>
        [Fact]
        public void ReportEntityAndNewPagesComeFromTheContext()
        {
            RightPaneNotifier notifier = Panes.Notifier();
            notifier.ExecuteContextChanged(new Context
            {
                FragmentElements = new List<XElement>
                {
                    XElement.Parse("<Data Page='report'><Datum Id='Title'>3 citations</Datum></Data>"),
                    XElement.Parse("<Data Page='Firm' SearchText='Baker'><Datum Id='Title'>Baker LLP</Datum></Data>"),
                    XElement.Parse("<Data Page='Firm' SearchText='Clark'><Datum Id='Title'>Clark LLP</Datum></Data>")
                }
            });
            Func<XDocument, string> title = page => (string)page.Root.Element("Gadget").Attribute("Title");

            // The report page ignores the text it is given and takes the fragment whose Page is
            // "report".
            Assert.Equal("3 citations", title(notifier.ReadConfigNodes("Brief.docx", "Report")));
            // Of two fragments for the same page, the one whose SearchText matches is used, so
            // Clark's data is not picked.
            Assert.Equal("Baker LLP", title(notifier.ReadConfigNodes("Baker", "Firm")));
            // With no fragment for the page, the gadget keeps its default "Title" and still has an
            // encoded image.
            XDocument newPage = notifier.ReadConfigNodes(string.Empty, "CaseMode");
            Assert.Equal("Title", title(newPage));
            Assert.StartsWith("iVBORw0KGgo", (string)newPage.Root.Element("Gadget").Attribute("Image"));
            Assert.Null(notifier.ReadConfigNodes(string.Empty, "NoSuchPage"));
        }

        /// <summary>
        /// The switches: BackgroundWithDUI=false sends background straight to the service; NZ strips macrons.
        /// </summary>
        [Fact]
        public void SwitchesChangeWhereAndHowPagesAreFilled()
        {
            RightPaneNotifier notifier = Panes.Notifier();
            notifier.ExecuteContextChanged(new Context { FragmentElements = new List<XElement>() });
            Func<XDocument, string> title = page => (string)page.Root.Element("Gadget").Attribute("Title");

            // With the switch off, background is filled from the service and echoes the search
            // text. With the default, the empty context leaves "Title".
            Panes.WithSetting("BackgroundWithDUI", "false", () => Assert.Equal("Baker", title(notifier.ReadConfigNodes("Baker", "Firm", "Background"))));
            Assert.Equal("Title", title(notifier.ReadConfigNodes("Baker", "Firm", "Background")));
            // Under the NZ adaptation macrons are stripped, so "Māori" becomes "Maori".
            Panes.WithSetting("Adaptation", "NZ", () => Assert.Equal("Maori land", title(notifier.ReadConfigNodes("Māori land", "Search"))));
        }

        /// <summary>
        /// A reloaded gadget is filled from its query, with the jurisdiction put in; an empty query throws.
        /// </summary>
        [Fact]
        public void RefreshGadgetFillsThePageFromItsQuery()
        {
            RightPaneNotifier notifier = Panes.Notifier();

            // %JURISDICTION_ID% is replaced with US-FED and "+" becomes a space. The gadget's Url
            // is the Reload value, not the query.
            XDocument page = notifier.RefreshGadget("query?page=Search&Title=Footnotes+%JURISDICTION_ID%&Reload=FOOTNOTES");

            Assert.Equal("Footnotes US-FED", (string)page.Root.Element("Gadget").Attribute("Title"));
            Assert.Equal("FOOTNOTES", (string)page.Root.Element("Gadget").Attribute("Url"));
            // An empty query throws ArgumentNullException, not ArgumentException.
            Assert.Throws<ArgumentNullException>(() => notifier.RefreshGadget(string.Empty));
        }
    }
}
