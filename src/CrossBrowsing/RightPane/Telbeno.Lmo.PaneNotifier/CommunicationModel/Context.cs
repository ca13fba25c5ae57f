namespace Telbeno.Lmo.CommunicationModel
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// What the left pane found in the document: its citations, their contexts and the analysis data.
    /// </summary>
    public class Context
    {
        /// <summary>
        /// Gets or sets the citations of the document.
        /// </summary>
        public List<ICitation> Citations { get; set; }

        /// <summary>
        /// Gets or sets the contexts (pages) of the citations.
        /// </summary>
        public List<CiteContext> CiteContexts { get; set; }

        /// <summary>
        /// Gets or sets the analysis data fragments, each a Data element with Datum children.
        /// </summary>
        public List<XElement> FragmentElements { get; set; }
    }

    /// <summary>
    /// A context (page) of citations of one signal.
    /// </summary>
    public class CiteContext
    {
        /// <summary>
        /// Gets or sets the signal of the citations of the context.
        /// </summary>
        public int Signal { get; set; }

        /// <summary>
        /// Gets or sets the start of the context.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// Gets or sets the end of the context.
        /// </summary>
        public int End { get; set; }

        /// <summary>
        /// Gets or sets the link of the context.
        /// </summary>
        public string Href { get; set; }
    }

    /// <summary>
    /// One row of the citation analysis: the citations of one signal.
    /// </summary>
    public class CitationAnalysis
    {
        /// <summary>
        /// Gets or sets the signal.
        /// </summary>
        public int SignalId { get; set; }

        /// <summary>
        /// Gets or sets the number of citations of the signal.
        /// </summary>
        public string Count { get; set; }

        /// <summary>
        /// Gets or sets the title of the signal.
        /// </summary>
        public string NameOfCitationType { get; set; }

        /// <summary>
        /// Gets or sets the image of the signal.
        /// </summary>
        public string ImageLocation { get; set; }

        /// <summary>
        /// Gets or sets the story of the document that the row counts.
        /// </summary>
        public WordStoryType StoryType { get; set; }
    }
}
