namespace Telbeno.Lmo.Logger
{
    using System;

    using Telbeno.Lmo.Services;

    /// <summary>
    /// Logs the research events of the documents in the user storage area.
    /// </summary>
    public class LmoEventLogger
    {
        /// <summary>
        /// Gets the event logger of the add-in.
        /// </summary>
        public static LmoEventLogger Current { get; } = new LmoEventLogger();

        /// <summary>
        /// Builds the arguments of an event.
        /// </summary>
        /// <param name="text">text of the event</param>
        /// <param name="action">action of the event</param>
        /// <param name="documentId">id of the document</param>
        /// <returns>arguments of the event</returns>
        public LmoEventArguments PrepareDefaultEventArguments(string text, LmoAction action, Guid documentId)
        {
            return new LmoEventArguments { Text = text, Action = action, DocumentId = documentId };
        }

        /// <summary>
        /// Builds the arguments of an event that opens a link.
        /// </summary>
        /// <param name="text">text of the event</param>
        /// <param name="link">link opened</param>
        /// <param name="action">action of the event</param>
        /// <param name="documentId">id of the document</param>
        /// <returns>arguments of the event</returns>
        public LmoEventArguments PreapreHyperlinkTypeEventArguemnts(string text, string link, LmoAction action, Guid documentId)
        {
            LmoEventArguments arguments = this.PrepareDefaultEventArguments(text, action, documentId);
            arguments.Link = link;
            return arguments;
        }

        /// <summary>
        /// Builds the arguments of the Init event of a document.
        /// </summary>
        /// <param name="name">name of the document</param>
        /// <param name="action">action of the event</param>
        /// <param name="documentId">id of the document</param>
        /// <param name="excelOpened">"0" when the document is an Excel workbook, else "1"</param>
        /// <returns>arguments of the event</returns>
        public LmoEventArguments PrepareInitEventArguments(string name, LmoAction action, Guid documentId, string excelOpened)
        {
            LmoEventArguments arguments = this.PrepareDefaultEventArguments(name, action, documentId);
            arguments.ExcelOpened = excelOpened;
            return arguments;
        }

        /// <summary>
        /// Stores an event.
        /// </summary>
        /// <param name="id">id of the event</param>
        /// <param name="parentId">id of the parent event</param>
        /// <param name="arguments">arguments of the event</param>
        public void InsertEvent(Guid id, Guid parentId, LmoEventArguments arguments)
        {
            NetworkUserStorageAreaService.Current.AddEvent(id, parentId, arguments);
        }
    }

    /// <summary>
    /// The arguments of a research event.
    /// </summary>
    public class LmoEventArguments
    {
        /// <summary>
        /// Gets or sets the text of the event.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the link of the event.
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the action of the event.
        /// </summary>
        public LmoAction Action { get; set; }

        /// <summary>
        /// Gets or sets the id of the document.
        /// </summary>
        public Guid DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the Excel flag of an Init event: "0" when an Excel workbook is opened, else "1".
        /// </summary>
        public string ExcelOpened { get; set; }
    }

    /// <summary>
    /// The actions of the research events.
    /// </summary>
    public enum LmoAction
    {
        Init,
        BackgroundCitations,
        ShepardizeHeader,
        ShowCitedCases,
        Search,
        Suggest,
        Casemode,
        CaseModeQuery,
        FormsPrecedentsMode,
        CitatorReport,
        DocumentToolsClipping,
        OpenGenericURLInTab,
        ShowEntity
    }
}
