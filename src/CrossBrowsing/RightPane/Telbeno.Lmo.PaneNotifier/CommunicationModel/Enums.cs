namespace Telbeno.Lmo.CommunicationModel
{
    /// <summary>
    /// The kinds of browser data.
    /// </summary>
    public enum BrowserUrlType
    {
        Navigate,
        WebSite
    }

    /// <summary>
    /// The precedents modes.
    /// </summary>
    public enum PrecedentsMode
    {
        CaseMode,
        FormsPrecedents
    }

    /// <summary>
    /// The types of entities.
    /// </summary>
    public enum EntityType
    {
        Firm,
        Company,
        CompanyUrl,
        Attorney,
        Judge,
        Organization,
        TermOfArt,
        Person
    }

    /// <summary>
    /// The validation views of the CA adaptation.
    /// </summary>
    public enum CitationViewType
    {
        CiteByCite,
        CitationsInList,
        CitationsInContext
    }

    /// <summary>
    /// The validation views of the other adaptations.
    /// </summary>
    public enum CitationViewTypeAU
    {
        CiteByCite,
        CitationsInList,
        CitationsInContext
    }
}
