namespace Telbeno.Lmo.Server
{
    using System;

    using Telbeno.Lmo.CommunicationModel;

    /// <summary>
    /// The right pane's end of the communication between the panes.
    /// </summary>
    public interface IRightPaneNotifier
    {
        /// <summary>
        /// Gets or sets the id of the application.
        /// </summary>
        string AppId { get; set; }

        /// <summary>
        /// Gets or sets what the left pane found in the document.
        /// </summary>
        Context Context { get; set; }

        /// <summary>
        /// Gets or sets the handle of the custom task pane.
        /// </summary>
        IntPtr CustomPaneHandle { get; set; }

        /// <summary>
        /// Gets or sets the handle of the WPF host.
        /// </summary>
        IntPtr WpfHandle { get; set; }
    }
}
