namespace Telbeno.Lmo.Gadgets
{
    using System.Collections.Generic;

    /// <summary>
    /// The browser gadget of the right pane.
    /// </summary>
    public static class BrowserGadget
    {
        /// <summary>
        /// The check boxes of the citations in list view, by their key (the check box id), true when ticked.
        /// </summary>
        public static Dictionary<string, bool> checkBoxState = new Dictionary<string, bool>();
    }

    /// <summary>
    /// The delivery gadget of the right pane, which sends the citation list on.
    /// </summary>
    public static class DeliveryGadget
    {
        /// <summary>
        /// Gets the HTML of the whole citation list, kept for delivery.
        /// </summary>
        public static string FullBrowserHtml { get; private set; }

        /// <summary>
        /// Keeps the HTML of the whole citation list for delivery.
        /// </summary>
        /// <param name="html">HTML of the list</param>
        public static void updateFullBrowser(string html)
        {
            FullBrowserHtml = html;
        }
    }
}
