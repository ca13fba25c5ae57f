namespace Telbeno.Lmo.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.Services;

    /// <summary>
    /// Builds what the right pane shows from what the left pane found in the document.
    /// </summary>
    public static class CommunicationHelper
    {
        /// <summary>
        /// Builds the navigator of a citation's signal.
        /// </summary>
        /// <param name="citation">citation</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="totalNumber">total number</param>
        /// <returns>navigator with an empty citation analysis</returns>
        public static NavigatorReturnDtoEventArgs GetNavigator(ICitation citation, int pageNumber, int totalNumber)
        {
            return new NavigatorReturnDtoEventArgs
            {
                SignalId = citation.Signal,
                Start = pageNumber,
                TotalNumber = totalNumber,
                Url = citation.CiteUrl,
                NavigationView = new List<CitationAnalysis>()
            };
        }

        /// <summary>
        /// Fills the report page with the analysis data of the document.
        /// </summary>
        /// <param name="fragments">analysis data fragments</param>
        /// <param name="searchText">search text</param>
        /// <param name="pageId">id of the page</param>
        /// <returns>page with its data, or null when there is no such page</returns>
        public static XDocument ResolveAnalysisData(IEnumerable<XElement> fragments, string searchText, string pageId)
        {
            return ResolvePage(fragments, searchText, pageId);
        }

        /// <summary>
        /// Fills an entity page with the analysis data of the entity.
        /// </summary>
        /// <param name="fragments">analysis data fragments</param>
        /// <param name="searchText">name of the entity</param>
        /// <param name="pageId">id of the page, an entity type</param>
        /// <returns>page with its data, or null when there is no such page</returns>
        public static XDocument ResolveEntityData(IEnumerable<XElement> fragments, string searchText, string pageId)
        {
            return ResolvePage(fragments, searchText, pageId);
        }

        /// <summary>
        /// Gets a page with no data.
        /// </summary>
        /// <param name="pageId">id of the page</param>
        /// <returns>page, or null when there is no such page</returns>
        public static XDocument ResolveNewPageData(string pageId)
        {
            return ResolvePage(Enumerable.Empty<XElement>(), null, pageId);
        }

        /// <summary>
        /// Tells whether a page id names an entity type.
        /// </summary>
        /// <param name="pageId">id of the page</param>
        /// <returns>true for an entity type</returns>
        public static bool IsValidEntityType(string pageId)
        {
            return Enum.GetNames(typeof(EntityType)).Contains(pageId, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fills a configuration page: each attribute whose value is the id of a Datum or ReloadUrl of the page's
        /// data (the fragments whose Page is the page, and whose SearchText, where they have one, is the search text)
        /// takes its value, and each Image is encoded.
        /// </summary>
        /// <param name="fragments">data fragments</param>
        /// <param name="searchText">search text</param>
        /// <param name="pageId">id of the page</param>
        /// <returns>page with its data, or null when there is no such page</returns>
        private static XDocument ResolvePage(IEnumerable<XElement> fragments, string searchText, string pageId)
        {
            XElement configured = ServiceClient.Current.ConfigurationDocument.Descendants("Page")
                .FirstOrDefault(p => string.Equals((string)p.Attribute("Id"), pageId, StringComparison.OrdinalIgnoreCase));
            if (configured == null)
            {
                return null;
            }

            XElement pageNode = new XElement(configured);

            List<XAttribute> attributes = pageNode.DescendantsAndSelf().Attributes().ToList();
            IEnumerable<XElement> data = fragments.Where(f => string.Equals((string)f.Attribute("Page"), pageId, StringComparison.OrdinalIgnoreCase)
                && (f.Attribute("SearchText") == null || (string)f.Attribute("SearchText") == searchText));
            foreach (XElement datum in data.Descendants().Where(d => d.Name == "Datum" || d.Name == "ReloadUrl"))
            {
                foreach (XAttribute attribute in attributes.Where(a => a.Value == (string)datum.Attribute("Id")))
                {
                    attribute.Value = datum.Value;
                }
            }

            foreach (XAttribute image in pageNode.Descendants().Attributes("Image"))
            {
                image.Value = ServiceClient.Current.GetStringEncodedImage(image.Value);
            }

            return new XDocument(pageNode);
        }
    }
}
