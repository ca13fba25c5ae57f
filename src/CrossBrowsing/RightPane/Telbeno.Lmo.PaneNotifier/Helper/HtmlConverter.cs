namespace Telbeno.Lmo.Helper
{
    using System;
    using System.Text;
    using System.Web;

    using Telbeno.Lmo.CommunicationModel;

    /// <summary>
    /// Builds the HTML of the citations in list view.
    /// </summary>
    public static class HtmlConverter
    {
        /// <summary>
        /// Builds a table of citations, one row each from the start index: a check box whose id
        /// (chk and the index) is its key in BrowserGadget.checkBoxState, left unquoted and followed
        /// by a space, where the list view marks a ticked box CHECKED; the signal's image and title,
        /// and the citation's text as a link.
        /// </summary>
        /// <param name="citations">citations</param>
        /// <param name="start">index of the first citation shown</param>
        /// <param name="signalId">signal of the view</param>
        /// <param name="currentAnalysisIndex">index of the current analysis row</param>
        /// <param name="storyType">story of the view</param>
        /// <returns>HTML</returns>
        public static string ConvertCitationsToHtml(Array citations, int start, int signalId, int currentAnalysisIndex, WordStoryType storyType)
        {
            StringBuilder html = new StringBuilder();
            html.AppendFormat("<table class=\"citations\" data-signal=\"{0}\" data-analysis=\"{1}\" data-story=\"{2}\">", signalId, currentAnalysisIndex, (int)storyType);
            for (int index = Math.Max(start, 0); index < citations.Length; index++)
            {
                ICitation citation = (ICitation)citations.GetValue(index);
                html.AppendFormat(
                    "<tr><td><input type=checkbox id=chk{0} ></td><td><img src=\"{1}\" alt=\"{2}\"></td><td><a href=\"{3}\">{4}</a></td></tr>",
                    index,
                    SignalList.GetImageLocation(citation.Signal),
                    HttpUtility.HtmlAttributeEncode(SignalList.GetTitle(citation.Signal)),
                    HttpUtility.HtmlAttributeEncode(citation.Link ?? citation.CiteUrl),
                    HttpUtility.HtmlEncode(citation.Display));
            }

            return html.Append("</table>").ToString();
        }
    }
}
