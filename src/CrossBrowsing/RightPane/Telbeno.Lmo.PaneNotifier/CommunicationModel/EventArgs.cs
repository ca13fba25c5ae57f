namespace Telbeno.Lmo.CommunicationModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The citation analysis and validation view handed to the right pane.
    /// </summary>
    public class NavigatorReturnDtoEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the id of the logged event of the view.
        /// </summary>
        public Guid ParentEventId { get; set; }

        /// <summary>
        /// Gets or sets the citation analysis: one row per signal.
        /// </summary>
        public List<CitationAnalysis> NavigationView { get; set; }

        /// <summary>
        /// Gets or sets the story of the document that the view shows.
        /// </summary>
        public WordStoryType StoryType { get; set; }

        /// <summary>
        /// Gets or sets the signal that the view shows.
        /// </summary>
        public int SignalId { get; set; }

        /// <summary>
        /// Gets or sets the start (1-based) of the view.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// Gets or sets the end of the view.
        /// </summary>
        public int End { get; set; }

        /// <summary>
        /// Gets or sets the number of items of the view.
        /// </summary>
        public int TotalNumber { get; set; }

        /// <summary>
        /// Gets or sets the index of the current analysis row.
        /// </summary>
        public int CurrentAnalysisIndex { get; set; }

        /// <summary>
        /// Gets or sets the URL that the view opens.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the HTML of the list view.
        /// </summary>
        public string HtmlData { get; set; }

        /// <summary>
        /// Gets or sets the view of the CA adaptation.
        /// </summary>
        public CitationViewType CurrentCitationView { get; set; }

        /// <summary>
        /// Gets or sets the view of the other adaptations.
        /// </summary>
        public CitationViewTypeAU CurrentCitationViewAU { get; set; }
    }

    /// <summary>
    /// What a browser gadget of the right pane is to show.
    /// </summary>
    public class BrowserGadgetEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets the name of the gadget.
        /// </summary>
        public string GadgetName { get; set; }

        /// <summary>
        /// Gets or sets the link of the tab.
        /// </summary>
        public string TabLink { get; set; }

        /// <summary>
        /// Gets or sets the operation that opened the tab.
        /// </summary>
        public string OpenedFromOperation { get; set; }

        /// <summary>
        /// Gets or sets the text that the user selected.
        /// </summary>
        public string UserText { get; set; }

        /// <summary>
        /// Gets or sets the search option of the research browser.
        /// </summary>
        public string SelectedOptionForSearchRB { get; set; }

        /// <summary>
        /// Gets or sets the id of the logged event.
        /// </summary>
        public Guid ParentEventId { get; set; }

        /// <summary>
        /// Gets or sets the kind of the browser data.
        /// </summary>
        public BrowserUrlType BrowserDataType { get; set; }
    }

    /// <summary>
    /// How the pinned items tab is shown.
    /// </summary>
    public class PinnedItemsTabEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the tab takes the focus.
        /// </summary>
        public bool BringToFocus { get; set; }
    }

    /// <summary>
    /// What precedents are searched for.
    /// </summary>
    public class PrecedentSearchCriteria
    {
        /// <summary>
        /// Gets or sets the precedents mode.
        /// </summary>
        public PrecedentsMode PrecedentMode { get; set; }
    }

    /// <summary>
    /// An entity (firm, company, person…) found in the document.
    /// </summary>
    public class Entity
    {
        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        public string Display { get; set; }

        /// <summary>
        /// Gets or sets the text of the document that names the entity.
        /// </summary>
        public string UserText { get; set; }

        /// <summary>
        /// Gets or sets the type of the entity: Firm, Company, Attorney, Judge, Organization, TermOfArt or Person.
        /// </summary>
        public string EntityType { get; set; }

        /// <summary>
        /// Gets or sets the URL of a company.
        /// </summary>
        public string Companyurl { get; set; }
    }
}
