[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Telbeno.Lmo.PaneNotifier.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using System.Xml.Linq;

    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.Server;
    using Telbeno.Lmo.StandIns;

    /// <summary>
    /// The right pane's part, as the tests play it: the pane manager handed to the notifier.
    /// </summary>
    public class PaneManager : IPaneManager
    {
        /// <summary>
        /// Gets the number of times the research browser was said to have loaded.
        /// </summary>
        public int Loads { get; private set; }

        /// <summary>
        /// Counts a load of the research browser.
        /// </summary>
        public void NotifyRBLoadComplete()
        {
            this.Loads++;
        }
    }

    /// <summary>
    /// Starts the stand-ins of stubs/ once, in the test run, and joins a notifier to them as the right pane does.
    /// </summary>
    public static class Panes
    {
        /// <summary>
        /// The pipe of the left pane stand-in.
        /// </summary>
        public const string PipeName = "TelbenoTestsLeftPane";

        /// <summary>
        /// The progress bar commands that a request of the right pane sends the left pane.
        /// </summary>
        public static readonly string[] ProgressCommands = { "ExecuteShowPrgressBarOnLeftPane", "ExecuteHideProgressBarOnLeftPane" };

        /// <summary>
        /// The commands that reached the left pane stand-in since the last notifier was made.
        /// </summary>
        public static readonly List<KeyValuePair<string, object[]>> Commands = new List<KeyValuePair<string, object[]>>();

        /// <summary>
        /// Initializes static members of the Panes class: starts the stand-ins.
        /// </summary>
        static Panes()
        {
            // A static constructor runs once per test run, so every test shares one left pane
            // listener and one research service. Tests run one at a time because of the assembly
            // attribute, since Commands and other static state are shared.
            LeftPaneStandIn leftPane = new LeftPaneStandIn(PipeName);
            leftPane.CommandReceived += (handle, command, args) =>
            {
                // The handler may run on a different thread from the test, so every access to
                // Commands takes the same lock.
                lock (Commands)
                {
                    Commands.Add(new KeyValuePair<string, object[]>(command, args));
                }
            };
            leftPane.Start();
            // The research service listens on the ServiceAddress that the configuration file
            // names.
            new ResearchServiceStandIn(TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("ServiceAddress")).Start();
        }

        /// <summary>
        /// Gets the names of the commands that reached the left pane.
        /// </summary>
        public static string[] CommandNames
        {
            get
            {
                lock (Commands)
                {
                    // ToArray inside the lock returns a snapshot that later commands cannot
                    // change.
                    return Commands.Select(c => c.Key).ToArray();
                }
            }
        }

        /// <summary>
        /// Creates a notifier as the right pane does, and forgets the commands received so far.
        /// </summary>
        /// <param name="paneManager">pane manager, or null</param>
        /// <returns>notifier</returns>
        public static RightPaneNotifier Notifier(IPaneManager paneManager = null)
        {
            lock (Commands)
            {
                // Indexes into Commands in a test count from the moment this notifier was made.
                Commands.Clear();
            }

            // When no pane manager is given, a fresh one is used.
            return new RightPaneNotifier(new IntPtr(7), PipeName, paneManager ?? new PaneManager());
        }

        /// <summary>
        /// Creates a notifier with a new Word document registered.
        /// </summary>
        /// <returns>notifier</returns>
        public static RightPaneNotifier WithDocument()
        {
            RightPaneNotifier notifier = Notifier();
            notifier.ExecuteSetDocumentProperties(new DocumentProperties { DocumentId = Guid.NewGuid(), Name = "Brief.docx" });
            return notifier;
        }

        /// <summary>
        /// Reads the user storage file.
        /// </summary>
        /// <returns>storage</returns>
        public static XDocument Storage()
        {
            // The file is read afresh on each call, so it shows every write made so far.
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserStorage", "UserStorage.xml"));
        }

        /// <summary>
        /// Finds a stored event.
        /// </summary>
        /// <param name="id">id of the event</param>
        /// <returns>first event of that id, or null</returns>
        public static XElement Event(Guid id)
        {
            // Every Event element needs an Id attribute, because the Guid cast throws on a missing
            // one.
            return Storage().Descendants("Event").FirstOrDefault(e => (Guid)e.Attribute("Id") == id);
        }

        /// <summary>
        /// Asserts that an event is stored with its action and parent.
        /// </summary>
        /// <param name="id">id of the event</param>
        /// <param name="action">action</param>
        /// <param name="parentId">id of the parent</param>
        public static void AssertEvent(Guid id, string action, Guid parentId)
        {
            // Event returns null when nothing matches, so the NotNull check must come before the
            // attribute reads.
            XElement stored = Event(id);
            Xunit.Assert.NotNull(stored);
            Xunit.Assert.Equal(action, (string)stored.Attribute("Action"));
            Xunit.Assert.Equal(parentId, (Guid)stored.Attribute("ParentId"));
        }

        /// <summary>
        /// Runs an action with one setting changed in the settings file, then restores the file.
        /// </summary>
        /// <param name="key">key of the setting</param>
        /// <param name="value">value of the setting</param>
        /// <param name="action">action</param>
        public static void WithSetting(string key, string value, Action action)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelbenoConfiguration.xml");
            // The original text is kept so the file can be restored byte for byte, even when the
            // action throws.
            string original = File.ReadAllText(path);
            XDocument settings = XDocument.Parse(original);
            // Every Setting with this key is changed. If there is none, the action runs with the
            // file as it was.
            settings.Descendants("Setting").Where(s => (string)s.Attribute("Key") == key).ToList().ForEach(s => s.SetAttributeValue("Value", value));
            // The change has to be on disk before the action runs.
            settings.Save(path);
            try
            {
                action();
            }
            finally
            {
                File.WriteAllText(path, original);
            }
        }

        /// <summary>
        /// Runs a call that waits with pumping on the notifier's dispatcher, posting to the dispatcher
        /// from another thread until it returns (on Mono the end of the task alone does not wake the frame).
        /// </summary>
        /// <typeparam name="T">type of the result</typeparam>
        /// <param name="notifier">notifier</param>
        /// <param name="call">call</param>
        /// <returns>result of the call</returns>
        public static T Pumping<T>(RightPaneNotifier notifier, Func<T> call)
        {
            CancellationTokenSource done = new CancellationTokenSource();
            Task.Run(() =>
            {
                while (!done.IsCancellationRequested)
                {
                    // A no-op is posted at Background priority every 20 ms so that a waiting
                    // dispatcher frame wakes and notices that the call has finished.
                    notifier.DispatcherObject.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(o => null), null);
                    Thread.Sleep(20);
                }
            });
            try
            {
                return call();
            }
            finally
            {
                // Cancelling in finally stops the posting loop, even when the call throws.
                done.Cancel();
            }
        }
    }
}
