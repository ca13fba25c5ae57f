namespace Telbeno.Lmo.Helper
{
    using System.Collections.Generic;

    /// <summary>
    /// The signals of the citation analysis, with their titles and images.
    /// </summary>
    public static class SignalList
    {
        /// <summary>
        /// The title of each signal.
        /// </summary>
        private static readonly Dictionary<int, string> Titles = new Dictionary<int, string>
        {
            { -2, "All Citations" },
            { 0, "Warning: Negative Treatment" },
            { 1, "Questioned: Validity Questioned" },
            { 2, "Caution: Possible Negative Treatment" },
            { 3, "Positive Treatment" },
            { 4, "Neutral Analysis" },
            { 5, "Citing References Only" },
            { 6, "Cited by Other Sources" },
            { 7, "Treatment Not Indicated" },
            { 18, "Legislation in Force" },
            { 19, "Legislation Amended" },
            { 20, "Legislation Repealed" },
            { 21, "Legislation Not Yet in Force" },
            { 22, "Legislation Partially Repealed" },
            { 23, "Legislation Status Unknown" },
            { 105, "Overruled" },
            { 106, "Reversed" },
            { 107, "Affirmed" },
            { -1, "No Analysis Available" },
            { -3, "Not Validated" },
            { 485, "Ambiguous Citations" },
            { -485, "Ambiguous Citations Not Validated" },
            { -404, "Unrecognised Citations" }
        };

        /// <summary>
        /// Gets the title of a signal.
        /// </summary>
        /// <param name="signal">signal</param>
        /// <returns>title, empty for an unknown signal</returns>
        public static string GetTitle(int signal)
        {
            string title;
            return Titles.TryGetValue(signal, out title) ? title : string.Empty;
        }

        /// <summary>
        /// Gets the location of the image of a signal.
        /// </summary>
        /// <param name="signal">signal</param>
        /// <returns>location, empty for an unknown signal</returns>
        public static string GetImageLocation(int signal)
        {
            return Titles.ContainsKey(signal) ? "Images/Signals/Signal" + signal + ".png" : string.Empty;
        }
    }
}
