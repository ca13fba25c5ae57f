namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The operations run on the document.
    /// </summary>
    public enum DocumentOperation
    {
        Background,
        CheckedCitedDoc,
        PullCitations
    }

    /// <summary>
    /// The Office applications of the add-in; Word, where it mainly runs, first.
    /// </summary>
    public enum OfficeAppType
    {
        Word,
        Excel
    }

    /// <summary>
    /// The categories of the errors sent to instrumentation.
    /// </summary>
    public enum ErrorCategory
    {
        PaneNotifier_COM_Exception_OnExecuteClosePinnedItemsTabRibbon,
        STATISTICS_LMO_TOOLSERVER_SEARCH,
        STATISTICS_LMO_TOOLSERVER_SUGGEST,
        ENTITY_EXTRACTION_BACKGROUND_DOCUMENT_WITH_ENTITY_GROUND,
        STATISTICS_ANALYSIS_LMO_TOOLSERVER_SHEPARDCLICK
    }
}
