namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.Gadgets;
    using Telbeno.Lmo.Server;
    using Xunit;

    /// <summary>
    /// The citation analysis and the validation views of a context.
    /// </summary>
    public class CitationViewTests
    {
        /// <summary>
        /// One analysis row per signal group present, under one logged event; undo resets; AU counts unrecognised citations.
        /// </summary>
        [Fact]
        public void CitedCasesGiveOneAnalysisRowPerSignalUnderOneEvent()
        {
            RightPaneNotifier notifier = WithContext();
            List<NavigatorReturnDtoEventArgs> received = new List<NavigatorReturnDtoEventArgs>();
            int undone = 0;
            notifier.OnShowCitedCasesEventHandler += (sender, navigator) => received.Add(navigator);
            notifier.OnUndoShowCitedCasesEventHandler += sender => undone++;

            // The third call passes no citation and raises nothing, so only two events arrive.
            // Both real calls belong to one logged ShowCitedCases event, because nothing resets it
            // in between.
            notifier.ExecuteShowCitedCases(notifier.Context.Citations[2], 1, 6);
            notifier.ExecuteShowCitedCases(notifier.Context.Citations[0], 1, 6);
            notifier.ExecuteShowCitedCases(null, 1, 6);

            Assert.Equal(2, received.Count);
            // Rows come in a fixed signal order, not the order of the calls. The -2 row counts all
            // six citations of the context. A and B share signal 0, which gives 2. F (signal -404)
            // has no row outside AU.
            Assert.Equal(new[] { "-2:6", "0:2", "3:1", "-1:1", "-485:1" }, received[0].NavigationView.Select(r => r.SignalId + ":" + r.Count));
            Assert.Equal("Warning: Negative Treatment", received[0].NavigationView[1].NameOfCitationType);
            // The row of signal -1 has no image, and its location is the empty string rather than
            // null.
            Assert.Equal(string.Empty, received[0].NavigationView[3].ImageLocation);
            Assert.Equal(received[0].ParentEventId, received[1].ParentEventId);
            Panes.AssertEvent(received[0].ParentEventId, "ShowCitedCases", notifier.InitEventId);

            // Undo raises its handler once and clears PullCitationsEventId. The next show
            // therefore logs a new parent event.
            notifier.ExecuteUndoShowCitedCases();
            Assert.Equal(1, undone);
            Assert.Equal(Guid.Empty, notifier.PullCitationsEventId);
            // The setting is written to the configuration file only for this call and restored
            // afterwards.
            Panes.WithSetting("Adaptation", "AU", () => notifier.ExecuteShowCitedCases(notifier.Context.Citations[0], 1, 6));
            Assert.NotEqual(received[0].ParentEventId, received[2].ParentEventId);
            // Under AU the unrecognised citation F gets a row of its own, last in the list.
            Assert.Equal("-404:1", received[2].NavigationView.Select(r => r.SignalId + ":" + r.Count).Last());
        }

        /// <summary>
        /// Cite by cite picks the n-th citation of the signal (of the story, when one is given) and indicates it.
        /// </summary>
        [Fact]
        public void CiteByCitePicksTheNthCitationAndIndicatesIt()
        {
            RightPaneNotifier notifier = WithContext();
            // Start is 1-based within the signal. Signal 0 holds A and B, so Start 2 picks B out
            // of a total of 2.
            NavigatorReturnDtoEventArgs ofSignal = new NavigatorReturnDtoEventArgs { SignalId = 0, Start = 2 };
            // Of the six citations, only B lies in the footnotes, so the story filter leaves a
            // total of 1.
            NavigatorReturnDtoEventArgs ofStory = new NavigatorReturnDtoEventArgs { SignalId = -2, Start = 1, StoryType = WordStoryType.Footnotes };

            notifier.GetValidationView(ofSignal);
            notifier.GetValidationView(ofStory);

            Assert.Equal("http://127.0.0.1/B", ofSignal.Url);
            Assert.Equal(2, ofSignal.TotalNumber);
            Assert.Equal("http://127.0.0.1/B", ofStory.Url);
            Assert.Equal(1, ofStory.TotalNumber);
            // The picked citation is sent to the left pane to be indicated, as the single argument
            // of the first command.
            Assert.Equal("B", ((ICitation)Panes.Commands[0].Value.Single()).Display);
            Assert.Throws<ArgumentNullException>(() => notifier.GetValidationView(null));
        }

        /// <summary>
        /// The list view gives the HTML of the citations, ticked boxes CHECKED, and keeps the whole list for delivery.
        /// </summary>
        [Fact]
        public void ListViewMarksTickedCitationsChecked()
        {
            RightPaneNotifier notifier = WithContext();
            // checkBoxState is static, so values set here stay for later tests.
            BrowserGadget.checkBoxState["chk1"] = true;
            BrowserGadget.checkBoxState["chk2"] = false;
            NavigatorReturnDtoEventArgs navigator = new NavigatorReturnDtoEventArgs { SignalId = -2, Start = 1, CurrentCitationViewAU = CitationViewTypeAU.CitationsInList };

            notifier.GetValidationView(navigator);

            // An unticked box renders with nothing before ">", which is why the second check
            // includes the space.
            Assert.Contains("id=chk1 CHECKED>", navigator.HtmlData);
            Assert.Contains("id=chk2 >", navigator.HtmlData);
            // The total covers all six citations, not just one page.
            Assert.Equal(6, navigator.TotalNumber);
            Assert.Equal(RightPaneNotifier.entireCitationHtmlData, DeliveryGadget.FullBrowserHtml);
            // The list view indicates no single citation. It only undoes the indication.
            Assert.Equal(new[] { "ExecuteUndoIndicateCitation" }, Panes.CommandNames);
        }

        /// <summary>
        /// The context view builds the CinConTemplate URL of the page's citations; CA takes its own view type.
        /// </summary>
        [Fact]
        public void ContextViewBuildsTheTemplateUrlForEachAdaptation()
        {
            RightPaneNotifier notifier = WithContext();
            NavigatorReturnDtoEventArgs navigator = new NavigatorReturnDtoEventArgs { SignalId = -2, Start = 1, CurrentCitationViewAU = CitationViewTypeAU.CitationsInContext };
            NavigatorReturnDtoEventArgs canadian = new NavigatorReturnDtoEventArgs { SignalId = -2, Start = 1, CurrentCitationView = CitationViewType.CitationsInContext };

            notifier.GetValidationView(navigator);
            Panes.WithSetting("Adaptation", "CA", () => notifier.GetValidationView(canadian));

            // The display, fallback and kind strings are taken verbatim from the context. F shows
            // its fallback "Fb", and the spellings must match exactly.
            string list = HttpUtility.UrlEncode("A~citation|B~citation|C~citation|D~citation|E~ambigous|Fb~URambigous");
            Assert.Equal("http://127.0.0.1:8765/context?page=1&citations=" + list, navigator.Url);
            Assert.Equal(6, navigator.TotalNumber);
            // Under CA, the view type comes from CurrentCitationView, and E and F are listed as
            // plain citations.
            Assert.EndsWith(HttpUtility.UrlEncode("E~citation|F~citation"), canadian.Url);
        }

        /// <summary>
        /// Creates a notifier whose context has citations of several signals and stories.
        /// </summary>
        /// <returns>notifier</returns>
        private static RightPaneNotifier WithContext()
        {
            RightPaneNotifier notifier = Panes.WithDocument();
            // Each citation's URL is the base plus its display, which is what the Url assertions
            // compare against.
            Func<string, int, WordStoryType, Citation> cite = (display, signal, story) => new Citation
            {
                Display = display,
                Signal = signal,
                CiteUrl = "http://127.0.0.1/" + display,
                Offsets = new[] { new CitationOffset { WordStoryType = new WordStory { WordStoryType = story } } }
            };
            // F's signal and fallback are what the AU row and the context URL tests look for.
            Citation unrecognised = cite("F", -404, WordStoryType.MainText);
            unrecognised.FallBack = "Fb";
            // The order of Citations matters, because the tests index them: [0] is A and [2] is C.
            notifier.ExecuteContextChanged(new Context
            {
                Citations = new List<ICitation> { cite("A", 0, WordStoryType.MainText), cite("B", 0, WordStoryType.Footnotes), cite("C", 3, WordStoryType.MainText), cite("D", -1, WordStoryType.MainText), cite("E", -485, WordStoryType.MainText), unrecognised },
                CiteContexts = new List<CiteContext> { new CiteContext { Signal = 0, Start = 1, End = 2, Href = "http://127.0.0.1/context" } }
            });
            return notifier;
        }
    }
}
