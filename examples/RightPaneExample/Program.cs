// The right pane's part, in short: it creates the notifier, listens to it and asks it for a few things.
// Start the stand-ins of stubs/ first, with the same pipe name (README).
namespace RightPaneExample
{
    using System;
    using System.Collections.Generic;

    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.Server;

    /// <summary>
    /// The example right pane.
    /// </summary>
    public class Program : IPaneManager
    {
        /// <summary>
        /// Registers a document, runs a search, reads a gadget page and shows a citation analysis.
        /// </summary>
        /// <param name="args">the name of the left pane's pipe</param>
        public static void Main(string[] args)
        {
            RightPaneNotifier notifier = new RightPaneNotifier(IntPtr.Zero, args.Length > 0 ? args[0] : "TelbenoLeftPane", new Program());
            notifier.OnSearchEventHandler += (sender, e, option) => Console.WriteLine("Search for '{0}' in {1}, event {2}", e.SearchText, option, e.ParentEventId);
            notifier.OnShowCitedCasesEventHandler += (sender, navigator) =>
            {
                foreach (CitationAnalysis row in navigator.NavigationView)
                {
                    Console.WriteLine("{0,3} x {1}", row.Count, row.NameOfCitationType);
                }
            };

            notifier.ExecuteSetDocumentProperties(new DocumentProperties { DocumentId = Guid.NewGuid(), Name = "Brief.docx" });
            Console.WriteLine("Document registered, init event {0}", notifier.InitEventId);
            notifier.ExecuteSearch("adverse possession", "Cases");
            Console.WriteLine(notifier.ReadConfigNodes("adverse possession", "Search"));

            Citation roe = new Citation { Display = "410 U.S. 113", Signal = 3, CiteUrl = "http://127.0.0.1/roe" };
            notifier.ExecuteContextChanged(new Context
            {
                Citations = new List<ICitation> { roe, new Citation { Display = "347 U.S. 483", Signal = 0 }, new Citation { Display = "5 F.3d 12", Signal = 3 } },
                CiteContexts = new List<CiteContext>()
            });
            notifier.ExecuteShowCitedCases(roe, 1, 3);
        }

        /// <summary>
        /// Prints that the research browser has loaded.
        /// </summary>
        public void NotifyRBLoadComplete()
        {
            Console.WriteLine("Research browser loaded");
        }
    }
}
