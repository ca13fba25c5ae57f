namespace Telbeno.Lmo.Common
{
    using System;

    /// <summary>
    /// The properties of the open document.
    /// </summary>
    public class DocumentProperties
    {
        /// <summary>
        /// Gets or sets the id of the document.
        /// </summary>
        public Guid DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the name of the document.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the operation running on the document.
        /// </summary>
        public string CurrentOperation { get; set; }

        /// <summary>
        /// Gets or sets the version of Office.
        /// </summary>
        public string OfficeVersion { get; set; }

        /// <summary>
        /// Gets or sets the Office application of the document.
        /// </summary>
        public OfficeAppType AppType { get; set; }
    }
}
