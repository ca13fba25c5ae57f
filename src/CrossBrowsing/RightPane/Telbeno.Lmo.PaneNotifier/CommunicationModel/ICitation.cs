namespace Telbeno.Lmo.CommunicationModel
{
    using System.Collections.Generic;

    /// <summary>
    /// A citation found in the document, as the left pane hands it to the right pane.
    /// </summary>
    public interface ICitation
    {
        /// <summary>
        /// Gets the text of the citation as it stands in the document.
        /// </summary>
        string Display { get; }

        /// <summary>
        /// Gets the name of the cited document.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the URL of the cited document.
        /// </summary>
        string CiteUrl { get; }

        /// <summary>
        /// Gets the URL of the citator report of the citation.
        /// </summary>
        string ShepardReportUrl { get; }

        /// <summary>
        /// Gets the type of the citation (caseCitation, legisCitation, legisTitle, caseName).
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the code of the country of the cited document.
        /// </summary>
        string CountryCode { get; }

        /// <summary>
        /// Gets the text used when the citation has no link.
        /// </summary>
        string FallBack { get; }

        /// <summary>
        /// Gets or sets the link of the citation.
        /// </summary>
        string Link { get; set; }

        /// <summary>
        /// Gets the signal of the citation.
        /// </summary>
        int Signal { get; }

        /// <summary>
        /// Gets the places of the citation in the document.
        /// </summary>
        IEnumerable<CitationOffset> Offsets { get; }
    }
}
