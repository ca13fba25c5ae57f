namespace Telbeno.Lmo.CommunicationModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A citation found in the document; it crosses the pipe between the panes.
    /// </summary>
    [Serializable]
    public class Citation : ICitation
    {
        /// <summary>
        /// Gets or sets the text of the citation as it stands in the document.
        /// </summary>
        public string Display { get; set; }

        /// <summary>
        /// Gets or sets the name of the cited document.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL of the cited document.
        /// </summary>
        public string CiteUrl { get; set; }

        /// <summary>
        /// Gets or sets the URL of the citator report of the citation.
        /// </summary>
        public string ShepardReportUrl { get; set; }

        /// <summary>
        /// Gets or sets the type of the citation.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the code of the country of the cited document.
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the text used when the citation has no link.
        /// </summary>
        public string FallBack { get; set; }

        /// <summary>
        /// Gets or sets the link of the citation.
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the signal of the citation.
        /// </summary>
        public int Signal { get; set; }

        /// <summary>
        /// Gets or sets the places of the citation in the document.
        /// </summary>
        public IEnumerable<CitationOffset> Offsets { get; set; }
    }

    /// <summary>
    /// A place of a citation in the document.
    /// </summary>
    [Serializable]
    public class CitationOffset
    {
        /// <summary>
        /// Gets or sets the story of the document that holds the citation.
        /// </summary>
        public WordStory WordStoryType { get; set; }
    }

    /// <summary>
    /// A story of the Word document.
    /// </summary>
    [Serializable]
    public class WordStory
    {
        /// <summary>
        /// Gets or sets the type of the story.
        /// </summary>
        public WordStoryType WordStoryType { get; set; }
    }

    /// <summary>
    /// The stories of a Word document that hold citations; None is every story.
    /// </summary>
    public enum WordStoryType
    {
        None = 0,
        MainText = 1,
        Footnotes = 2,
        Endnotes = 3
    }
}
