namespace Telbeno.Lmo.Server
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Threading;

    using Telbeno.Lmo.CommunicationModel;
    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.Diagnostics;
    using Telbeno.Lmo.ExceptionHandler;
    using Telbeno.Lmo.EventsManager;
    using Telbeno.Lmo.Helper;
    using Telbeno.Lmo.Logger;
    using Telbeno.Lmo.Services;
    
    using System.Xml.Linq;

    using Telbeno.Lmo.Gadgets;
    using System.Threading.Tasks;
    using System.ComponentModel;

    /// <summary>
    /// PaneNotifier is an IPC client. It performs communication with right pane. 
    /// </summary>
    public class RightPaneNotifier : AbstractNotifier, IRightPaneNotifier
    {

       
        #region Class Members and Properties

        /// <summary>
        /// EntireCitationsArrayList
        /// </summary>
        public static Array entireCitationsArrayList = null;

        /// <summary>
        /// entireCitationHtmlData
        /// </summary>
        public static string entireCitationHtmlData;             

        /// <summary>
        /// Gets/Sets Progress bar manager 
        /// </summary>
        public Helper.ProgressBarManger PManager { get; set; }

        /// <summary>
        /// Gets / Sets Dispatcher
        /// </summary>
        public System.Windows.Threading.Dispatcher DispatcherObject { get; set; }

        /// <summary>
        /// Gets or sets PaneManager
        /// </summary>
        public IPaneManager PaneManager { get; set; }

        /// <summary>
        /// Gets or sets the DocumentProperties
        /// </summary>
        public DocumentProperties Document { get; set; }
        
        /// <summary>
        /// Gets or sets the id of the init event of the document
        /// </summary>
        public Guid InitEventId { get; set; }
        
        /// <summary>
        /// Gets or sets the id of the last background event
        /// </summary>
        public Guid BackgroundEventId { get; set; }
        
        /// <summary>
        /// Gets or sets the id of the last check cited documents event
        /// </summary>
        public Guid ShepardizeEventId { get; set; }
        
        /// <summary>
        /// Gets or sets the id of the last pull citations event
        /// </summary>
        public Guid PullCitationsEventId { get; set; }
        
        /// <summary>
        /// Gets or sets the id of the document tools event
        /// </summary>
        public Guid DocumentToolsEventId { get; set; }

        /// <summary>
        /// Gets or sets the last document operation
        /// </summary>
        public DocumentOperation LastDocumentOperation { get; set; }

        #endregion

        #region Public Event

        /// <summary>
        /// This event is raised when we double click on the citation
        /// </summary>
        public event Action<object, NavigatorReturnDtoEventArgs> OnShowCitedCasesEventHandler;

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the cited cases of the selected citation.
        /// </summary>
        /// <param name="selectedCitation">selected citation</param>
        /// <param name="pageNumber">page number</param>
        /// <param name="totalNumber">total number</param>
        public void ExecuteShowCitedCases(ICitation selectedCitation, int pageNumber, int totalNumber)
        {
            // A null selection returns before anything is logged or raised, so an empty click
            // leaves PullCitationsEventId and LastDocumentOperation unchanged.
            if (selectedCitation == null)
            {
                return;
            }

            // The pull-citations event is created only when no id is held yet, so repeated calls
            // (for example paging through the same cited-cases view) reuse one id as the parent.
            // ExecuteUndoShowCitedCases resets it to Guid.Empty, which makes the next call log a
            // fresh event under InitEventId. Setting LastDocumentOperation here also makes later
            // citator report and generic URL clicks attach their events to this pull-citations
            // event.
            if (PullCitationsEventId == Guid.Empty)
            {
                PullCitationsEventId = Guid.NewGuid();
                LastDocumentOperation = DocumentOperation.PullCitations;
                LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(selectedCitation.Display, LmoAction.ShowCitedCases, Document.DocumentId);
                LmoEventLogger.Current.InsertEvent(PullCitationsEventId, InitEventId, eventInsertArgs);
            }

            // The navigator is built from the selected citation and the paging numbers, tagged
            // with the pull-citations parent id, and then filled with one summary row per signal
            // group from the current Context before subscribers receive it.
            NavigatorReturnDtoEventArgs navigator = CommunicationHelper.GetNavigator(selectedCitation, pageNumber, totalNumber);
            navigator.ParentEventId = PullCitationsEventId;
            IEnumerable<CiteContext> citeContexts;
            // Only the rows added to navigator.NavigationView are used here; the returned last
            // entry and the cite contexts passed out are left unread.
            BuildNavigationListForAll(navigator, null, 0, out citeContexts);
            OnShowCitedCasesEventHandler(this, navigator);
        }

        /// <summary>
        /// gets the current Progress of the application
        /// </summary>
        /// <returns>True /False - The progress Bar Status</returns>
        public bool ExecuteCheckProgressBarWindowOpen()
        {
            // Reads the open flag of the ProgressBarManger instance created in the constructor.
            return this.PManager.isProgressBarOpen;
        }

        /// <summary>
        /// method to show citations from the document.
        /// </summary>
        /// <param name="document">document content</param>
        /// <param name="operation"></param>
        /// <param name="worker"></param>
        /// <param name="dtCitesList"></param>
        /// <returns>number of citations</returns>
        public string ExecuteGetCitations(string document, DocumentOperation operation, BackgroundWorker worker, string dtCitesList = null)
        {
            // These static progress flags are reset on the calling thread before the task starts,
            // so a cancel request left over from an earlier run is cleared and the marquee is
            // marked enabled for this one.
            MarqueeProgressBarManager.CancelBackgroundOperations = false;
            MarqueeProgressBarManager.Status = "Enable";
            // The work runs on a thread-pool task, while the calling thread stays inside
            // WaitWithPumping, whose nested dispatcher frame keeps the UI processing messages
            // until the task ends.
            System.Threading.Tasks.Task<string> t = System.Threading.Tasks.Task.Factory.StartNew<string>(() =>
            {
                string citationResult = string.Empty;
                string operationFrom = string.Empty;

                try
                {
                    // Each recognised operation records itself as LastDocumentOperation, logs a
                    // fresh event under InitEventId, and sets the label passed to the service:
                    // Background gives "Background", CheckedCitedDoc gives "shep" and
                    // PullCitations gives "Citation". Any other operation value logs nothing and
                    // leaves the label empty.
                    if (operation == DocumentOperation.Background)
                    {
                        operationFrom = "Background";
                        LastDocumentOperation = DocumentOperation.Background;
                        BackgroundEventId = Guid.NewGuid();
                        LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(Document.Name, LmoAction.BackgroundCitations, Document.DocumentId);
                        LmoEventLogger.Current.InsertEvent(BackgroundEventId, InitEventId, eventInsertArgs);
                    }
                    if (operation == DocumentOperation.CheckedCitedDoc)
                    {
                        operationFrom = "shep";
                        LastDocumentOperation = DocumentOperation.CheckedCitedDoc;
                        ShepardizeEventId = Guid.NewGuid();
                        LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments("CheckCitedDocs:" + Document.Name, LmoAction.ShepardizeHeader, Document.DocumentId);
                        LmoEventLogger.Current.InsertEvent(ShepardizeEventId, InitEventId, eventInsertArgs);
                    }
                    if (operation == DocumentOperation.PullCitations)
                    {
                        operationFrom = "Citation";
                        LastDocumentOperation = DocumentOperation.PullCitations;
                        ShepardizeEventId = Guid.NewGuid();
                        LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments("CheckCitedDocs:" + Document.Name, LmoAction.ShepardizeHeader, Document.DocumentId);
                        LmoEventLogger.Current.InsertEvent(ShepardizeEventId, InitEventId, eventInsertArgs);
                    }

                    // The service receives the document text, AppId ("1" from the constructor),
                    // the default jurisdiction id, the operation label, the dispatcher captured in
                    // the constructor, the worker and the optional cite list; its string result
                    // becomes the task result.
                    citationResult = ServiceClient.GetCitationService(document, this.AppId, Preferences.Current.DefaultJurisdiction.JurisdictionId, operationFrom, this.DispatcherObject, worker, dtCitesList);
                }
                catch (TelbenoServiceException serviceException)
                {
                    // Service exceptions are traced and rethrown from the task; they reach the
                    // caller wrapped in an AggregateException from the Wait inside
                    // WaitWithPumping.
                    AddInTrace.WriteException(serviceException);
                    throw;
                }

                return citationResult;
            });
            // The pumping wait returns only after the task has finished, so reading Result on the
            // next line does not block the UI thread.
            WaitWithPumping(t);
            return t.Result;
        }
        /// <summary>
        /// method to show instrumentation to the document.
        /// </summary>
        /// <param name="document">document content</param>
        /// <param name="operation"></param>
        /// <param name="worker"></param>
        /// <param name="dtCitesList"></param>
        /// <returns>number of citations</returns>
        public string ExecuteGetCitationsInstrumentation(string document, DocumentOperation operation, BackgroundWorker worker, string dtCitesList = null)
        {
            // Logs exactly like ExecuteGetCitations and updates LastDocumentOperation and the
            // event ids the same way, but makes no service call and does not touch the marquee
            // flags; the result is only the operation label, for example "shep" for
            // CheckedCitedDoc or an empty string for an unrecognised operation.
            string result = string.Empty;

            System.Threading.Tasks.Task<string> t = System.Threading.Tasks.Task.Factory.StartNew<string>(() =>
            {
                
                string operationFrom = string.Empty;

                try
                {
                    if (operation == DocumentOperation.Background)
                    {
                        operationFrom = "Background";
                        LastDocumentOperation = DocumentOperation.Background;
                        BackgroundEventId = Guid.NewGuid();
                        LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(Document.Name, LmoAction.BackgroundCitations, Document.DocumentId);
                        LmoEventLogger.Current.InsertEvent(BackgroundEventId, InitEventId, eventInsertArgs);
                    }
                    if (operation == DocumentOperation.CheckedCitedDoc)
                    {
                        operationFrom = "shep";
                        LastDocumentOperation = DocumentOperation.CheckedCitedDoc;
                        ShepardizeEventId = Guid.NewGuid();
                        LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments("CheckCitedDocs:" + Document.Name, LmoAction.ShepardizeHeader, Document.DocumentId);
                        LmoEventLogger.Current.InsertEvent(ShepardizeEventId, InitEventId, eventInsertArgs);
                    }
                    if (operation == DocumentOperation.PullCitations)
                    {
                        operationFrom = "Citation";
                        LastDocumentOperation = DocumentOperation.PullCitations;
                        ShepardizeEventId = Guid.NewGuid();
                        LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments("CheckCitedDocs:" + Document.Name, LmoAction.ShepardizeHeader, Document.DocumentId);
                        LmoEventLogger.Current.InsertEvent(ShepardizeEventId, InitEventId, eventInsertArgs);
                    }
                    //for Instrumentation
                    result = operationFrom;
                }
                catch (TelbenoServiceException serviceException)
                {
                    // Service exceptions are traced and rethrown; as in ExecuteGetCitations they
                    // surface from WaitWithPumping wrapped in an AggregateException.
                    AddInTrace.WriteException(serviceException);
                    throw;
                }

                return result;
            });
            // Same pumping wait as ExecuteGetCitations, so the UI keeps responding while the
            // logging calls run on the task.
            WaitWithPumping(t);
            return t.Result;
        }
        /// <summary>
        /// WaitWithPumping : This method wait until execute back ground worker complete
        /// </summary>
        /// <param name="task"></param>
        public static void WaitWithPumping(Task task)
        {
            // A null task is rejected before any dispatcher frame is pushed.
            if (task == null) throw new ArgumentNullException("task");

            // PushFrame runs a nested message loop on the current thread until the frame's
            // Continue becomes false. The continuation sets it to false when the task finishes in
            // any state (completed, faulted or cancelled), so PushFrame returns right after the
            // task ends while the UI keeps processing input and rendering in the meantime.
            var nestedFrame = new DispatcherFrame();
            task.ContinueWith(_ => nestedFrame.Continue = false);
            Dispatcher.PushFrame(nestedFrame);

            // The task has already ended here, so Wait does not block; it rethrows a faulted
            // task's exceptions wrapped in an AggregateException and returns at once otherwise.
            task.Wait();
        }


        /// <summary>
        /// This event is raised when all tabs are to be closed
        /// </summary>
        public event Action<object> OnCloseAllTabsEventHandler;

        /// <summary>
        /// ExecuteCloseAllTabs
        /// </summary>
        public void ExecuteCloseAllTabs()
        {
            // Nothing happens when no handler is attached.
            if (this.OnCloseAllTabsEventHandler != null)
            {
                this.OnCloseAllTabsEventHandler(this);
            }
        }

        /// <summary>
        /// This event is raised when we click on view pinned items button
        /// </summary>
        public event EventHandler<PinnedItemsTabEventArgs> OnShowPinnedItemsEventHandler;

        /// <summary>
        /// ExecuteShowPinnedItemList
        /// </summary>
        /// <param name="bringListToFocus">If value is true, focus is on tasks tab else it is on current tab that it is present</param>
        public void ExecuteShowPinnedItemList(bool bringListToFocus = true)
        {
            // The progress bar and the handler are used only when a subscriber exists, so with
            // none attached the call does nothing.
            if (this.OnShowPinnedItemsEventHandler != null)
            {
                try
                {
                    // The left-pane progress bar is shown only when the list is brought to focus,
                    // while the finally block sends the hide command on every path through the
                    // try, including the case where the bar was never shown.
                    if (bringListToFocus == true)
                    {
                        ShowProgressBarOnLeftPane();
                    }
                    PinnedItemsTabEventArgs args = new PinnedItemsTabEventArgs();
                    args.BringToFocus = bringListToFocus;
                    this.OnShowPinnedItemsEventHandler(this, args);
                }
                catch (Exception exception)
                {
                    // Handler failures are traced and swallowed, so callers do not see them; the
                    // finally block below also sends the hide command.
                    HideProgressBarOnLeftPane();
                    AddInTrace.WriteException(exception);
                }
                finally
                {
                    HideProgressBarOnLeftPane();
                }
            }
        }


        /// <summary>
        /// This event is raised when there is a change in pinned items count
        /// </summary>
        public event EventHandler<EventArgs> OnShowPinnedItemsCountEventHandler;

        /// <summary>
        /// ExecuteShowPinnedItemCount
        /// </summary>
        public void ExecuteShowPinnedItemCount()
        {
            // Raised with empty EventArgs; the subscribers are expected to read the count
            // themselves.
            if (this.OnShowPinnedItemsCountEventHandler != null)
            {
                this.OnShowPinnedItemsCountEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// This event is raised when we are sync browser gagdets while opening task pane
        /// </summary>
        public event EventHandler<EventArgs> OnSyncBrowserGadgetsEventHandler;

        /// <summary>
        /// ExecuteSyncBrowserGadgets
        /// </summary>
        public void ExecuteSyncBrowserGadgets()
        {
            // Nothing happens when no handler is attached.
            if (this.OnSyncBrowserGadgetsEventHandler != null)
            {
                this.OnSyncBrowserGadgetsEventHandler(this, new EventArgs());
            }
        }

        public event EventHandler<EventArgs> OnClosePinnedItemsTabRibbonEventHandler;

        public void ExecuteClosePinnedItemsTabRibbon()
        {
            // COM failures and any other exception from the ribbon handler are traced and
            // instrumented under the same error category and the document's app type; neither kind
            // propagates to the caller.
            try
            {
                if (this.OnClosePinnedItemsTabRibbonEventHandler != null)
                {
                    this.OnClosePinnedItemsTabRibbonEventHandler(this, new EventArgs());
                }
            }
            catch (COMException comException)
            {
                AddInTrace.WriteException(comException);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.PaneNotifier_COM_Exception_OnExecuteClosePinnedItemsTabRibbon.ToString(), comException.Message, comException.StackTrace, Document.AppType.ToString()));
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.PaneNotifier_COM_Exception_OnExecuteClosePinnedItemsTabRibbon.ToString(), exception.Message, exception.StackTrace, Document.AppType.ToString()));

            }
        }
        /// <summary>
        /// Execute command which sends the count of pinnedItems to server
        /// </summary>
        /// <param name="pinnedItemCount"> Current item count in pinned items tab</param>
        public void OnPinnedItemCountChanged(int pinnedItemCount)
        {
            // Passes the count as the only argument of the named command to the inherited Execute,
            // addressed by CustomPaneHandle.
            this.Execute(this.CustomPaneHandle, "ExecuteOnPinnedItemCountChanged", null, pinnedItemCount);
        }

        /// <summary>
        /// Execute command which requests the count of pinnedItems of the document
        /// </summary>
        /// <param name="docId">Document Id</param>
        public void OnGetPinnedItemCount(Guid docId)
        {
            // Passes the document id as the only argument of the named request command to the
            // inherited Execute.
            this.Execute(this.CustomPaneHandle, "ExecuteOnGetPinnedItemCount", null, docId);
        }

       
        /// <summary>
        /// Execute command which sends the Mail option selected by user
        /// </summary>
        /// <param name="sendEmailOption">Single or mulitple</param>
        public void OnSendMailOptionChanged(string sendEmailOption)
        {
            // Passes the chosen mail option string unchanged as the only argument of the named
            // command.
            this.Execute(this.CustomPaneHandle, "ExecuteOnSendMailOptionChanged", null, sendEmailOption);
        }

        /// <summary>
        /// Embed the pinned items in the document
        /// </summary>
        /// <param name="docId">Document Id</param>
        /// <param name="sendOption">Template type(Brief, Research, Email)</param>
        public void EmbedPinnedItems(Guid docId, string sendOption)
        {
            // Both the document id and the template option are passed, in that order, as the
            // command arguments.
            this.Execute(this.CustomPaneHandle, "ExecuteEmbedPinnedItems", null, docId, sendOption);
        }

        /// <summary>
        /// ClosePinnedItemsTab
        /// </summary>
        public void ClosePinnedItemsTab()
        {
            // Sends the close command with no arguments; PinnedTabClosed sends the same command
            // name with a pin count.
            this.Execute(this.CustomPaneHandle, "ExecuteClosePinnedItemsTab", null);
        }

        /// <summary>
        /// This event is raised when a search is run
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs, string> OnSearchEventHandler;        

        /// <summary>
        /// ExecuteSearch implementation. 
        /// </summary>
        /// <param name="selectedText">search text to search</param>
        /// <param name="selectedItem">selected item from the drop down</param>
        public void ExecuteSearch(string selectedText, string selectedItem)
        {
            try
            {
                // The selected text becomes the search text; ParentEventId is filled below only
                // when an event is logged.
                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();
                eventArgs.SearchText = selectedText;
                // The progress bar is shown before the event is logged, and the finally block
                // hides it on every path through the try, including failures in logging or in the
                // handler.
                ShowProgressBarOnLeftPane();
                Guid id = Guid.NewGuid();
                Guid docId = Document.DocumentId;
                // The search is logged, and linked as the parent of whatever the handler opens,
                // only when the document has a non-empty id; otherwise the args keep their default
                // ParentEventId.
                if (docId != Guid.Empty)
                {
                    LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(selectedText, LmoAction.Search, docId);
                    LmoEventLogger.Current.InsertEvent(id, InitEventId, eventInsertArgs);
                    eventArgs.ParentEventId = id;
                }

                if (OnSearchEventHandler != null)
                {
                    // The drop-down selection is passed as a separate argument, not stored in the
                    // event args.
                    OnSearchEventHandler(this, eventArgs, selectedItem);
                }
            }
            catch (TelbenoServiceException telbenoExp)
            {
                // Service exceptions show their own message text, while COM and other exceptions
                // show a fixed text; each of these three is also traced and instrumented under the
                // search error category.
                AddInTrace.WriteException(telbenoExp);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SEARCH.ToString(), telbenoExp.Message, telbenoExp.StackTrace, Document.AppType.ToString()));
                MessageBox.Show(telbenoExp.Message, TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (COMException comException)
            {
                AddInTrace.WriteException(comException);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SEARCH.ToString(), comException.Message, comException.StackTrace, Document.AppType.ToString()));
                MessageBox.Show("Error occurred while running Search command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ServerException)
            {
                // ServerException only shows the message box; it is neither traced nor
                // instrumented.
                MessageBox.Show("Error occurred while running Search command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SEARCH.ToString(), exception.Message, exception.StackTrace, Document.AppType.ToString()));
                MessageBox.Show("Error occurred while running Search command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                HideProgressBarOnLeftPane();
            }
        }

        /// <summary>
        /// This event is raised when a suggest is run
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs> OnSuggestEventHandler;

        /// <summary>
        /// ExecuteSuggest implementation. 
        /// </summary>
        /// <param name="selectedText">search text to search</param>
        public void ExecuteSuggest(string selectedText, bool isSelected = true)
        {
            try
            {

                // The document is tagged with the "Suggest" operation name before the progress bar
                // appears, when a document object exists.
                if (Document != null)
                {
                    Document.CurrentOperation = "Suggest";
                }

                ShowProgressBarOnLeftPane();

                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();
                eventArgs.SearchText = selectedText;
                // Navigate is the browser data type passed for suggestions, the same as for entity
                // clicks and precedents.
                eventArgs.BrowserDataType = BrowserUrlType.Navigate;
                Guid id = Guid.NewGuid();

                Guid docId = Document.DocumentId;
                if (docId != Guid.Empty)
                {
                    // Logged only for a non-empty document id, as a child of InitEventId, and
                    // linked as the parent of what the handler opens.
                    LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(eventArgs.SearchText, LmoAction.Suggest, Document.DocumentId);
                    LmoEventLogger.Current.InsertEvent(id, InitEventId, eventInsertArgs);
                    eventArgs.ParentEventId = id;
                }

                if (OnSuggestEventHandler != null)
                {
                    OnSuggestEventHandler(this, eventArgs);
                }
            }
            catch (TelbenoServiceException telbenoExp)
            {
                // Service exceptions show their own message; COM, ServerException and other
                // exceptions show a fixed text, and all but ServerException are traced and
                // instrumented under the suggest error category.
                AddInTrace.WriteException(telbenoExp);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SUGGEST.ToString(), telbenoExp.Message, telbenoExp.StackTrace, Document.AppType.ToString()));
                MessageBox.Show(telbenoExp.Message, TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (COMException comException)
            {
                AddInTrace.WriteException(comException);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SUGGEST.ToString(), comException.Message, comException.StackTrace, Document.AppType.ToString()));
                MessageBox.Show("Error occurred while running Suggest command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ServerException)
            {
                MessageBox.Show("Error occurred while running Suggest command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SUGGEST.ToString(), exception.Message, exception.StackTrace, Document.AppType.ToString()));
                MessageBox.Show("Error occurred while running Suggest command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                HideProgressBarOnLeftPane();
            }
        }

        /// <summary>
        /// This event is raised when the clicked entity name in the right pane for entity search
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs, string> OnEntityClickHandler;

        /// <summary>
        /// This method executes when the clicked entity name in the right pane entity search
        /// </summary>
        /// <param name="entity">entity to search</param>
        /// <param name="entityType">type of the entity</param>
        public void ExecuteEntityClick(string entity, string entityType)
        {
            try
            {
                // Entity clicks are tagged with the Background operation name rather than a name
                // of their own.
                if (Document != null)
                {
                    Document.CurrentOperation = DocumentOperation.Background.ToString();
                }

                ShowProgressBarOnLeftPane();

                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();
                eventArgs.SearchText = entity;
                eventArgs.BrowserDataType = BrowserUrlType.Navigate;
                Guid id = Guid.NewGuid();

                Guid docId = Document.DocumentId;
                if (docId != Guid.Empty)
                {
                    // The click is logged with the BackgroundCitations action and the entity text,
                    // as a child of InitEventId.
                    LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(eventArgs.SearchText, LmoAction.BackgroundCitations, Document.DocumentId);
                    LmoEventLogger.Current.InsertEvent(id, InitEventId, eventInsertArgs);
                    eventArgs.ParentEventId = id;
                }

                if (OnEntityClickHandler != null)
                {
                    // The entity type string from the pane is passed through unchanged as the
                    // third argument.
                    OnEntityClickHandler(this, eventArgs, entityType);
                }
            }
            catch (TelbenoServiceException telbenoExp)
            {
                // Service and COM exceptions are only traced and instrumented, without a message
                // box; only ServerException shows one. Other exception types are not caught here
                // and propagate after the finally block hides the progress bar.
                AddInTrace.WriteException(telbenoExp);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.ENTITY_EXTRACTION_BACKGROUND_DOCUMENT_WITH_ENTITY_GROUND.ToString(), telbenoExp.Message, telbenoExp.StackTrace, Document.AppType.ToString()));
            }
            catch (COMException comException)
            {
                AddInTrace.WriteException(comException);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.ENTITY_EXTRACTION_BACKGROUND_DOCUMENT_WITH_ENTITY_GROUND.ToString(), comException.Message, comException.StackTrace, Document.AppType.ToString()));
            }
            catch (ServerException)
            {
                MessageBox.Show("Error occurred while running Analyse command", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                HideProgressBarOnLeftPane();
            }
        }


        /// <summary>
        /// This event is raised when precedents are to be shown
        /// </summary>
        public event Action<object, PrecedentSearchCriteria, BrowserGadgetEventArgs> OnShowPrecedentsEventHandler;

        /// <summary>
        /// ExecutePrecedents implementation. 
        /// </summary>
        /// <param name="selectedPara">selected paragragh to search precedents</param>
        /// <param name="searchCriteria">precedent search information</param>
        public void ExecuteShowPrecedents(string selectedPara, PrecedentSearchCriteria searchCriteria)
        {
            // Casemode is kept as the action, and operation stays empty, when PrecedentMode
            // matches neither case in the switch below.
            LmoAction action = LmoAction.Casemode;
            // A null or whitespace-only paragraph, or missing criteria, returns before anything is
            // logged or the progress bar is shown.
            if (null == selectedPara || string.IsNullOrEmpty(selectedPara.Trim()) || null == searchCriteria)
            {
                return;
            }

            string operation = string.Empty;
            // CaseMode gives the gadget name "CaseMode" with the CaseModeQuery action, and
            // FormsPrecedents gives "SamplesAndForms" with FormsPrecedentsMode; each also sets a
            // readable CurrentOperation when a document exists.
            switch (searchCriteria.PrecedentMode)
            {
                case PrecedentsMode.CaseMode:
                    if (Document != null)
                    {
                        Document.CurrentOperation = "Case Mode";
                    }
                    operation = "CaseMode";
                    action = LmoAction.CaseModeQuery;

                    break;                
                case PrecedentsMode.FormsPrecedents:
                    if (Document != null)
                    {
                        Document.CurrentOperation = "Forms and Precedents Mode";
                    }
                    operation = "SamplesAndForms";
                    action = LmoAction.FormsPrecedentsMode;
                    break;
            }            
            // The event is logged before the try block, so an exception from logging is not caught
            // by the handlers below and leaves the progress bar untouched.
            Guid id = Guid.NewGuid();
            Guid docId = Document.DocumentId;
            if (docId != Guid.Empty)
            {
                LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(selectedPara, action, Document.DocumentId);
                LmoEventLogger.Current.InsertEvent(id, InitEventId, eventInsertArgs);
            }

            try
            {
                ShowProgressBarOnLeftPane();
                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();

                // The handler receives the new event id, the paragraph, and the operation label as
                // GadgetName, together with the original criteria object.
                eventArgs.ParentEventId = id;
                eventArgs.SearchText = selectedPara;
                eventArgs.GadgetName = operation;
                eventArgs.BrowserDataType = BrowserUrlType.Navigate;

                if (OnShowPrecedentsEventHandler != null)
                {
                    OnShowPrecedentsEventHandler(this, searchCriteria, eventArgs);
                }
            }
            catch (TelbenoServiceException telbenoExp)
            {
                AddInTrace.WriteException(telbenoExp);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SUGGEST.ToString(), telbenoExp.Message, telbenoExp.StackTrace, Document.AppType.ToString()));
                // Service exceptions show their own message; COM, ServerException and other
                // exceptions show the fixed precedents text.
                MessageBox.Show(telbenoExp.Message, TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (COMException comException)
            {
                AddInTrace.WriteException(comException);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SUGGEST.ToString(), comException.Message, comException.StackTrace, Document.AppType.ToString()));
                MessageBox.Show("Error occurred while running Precedents mode", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ServerException)
            {
                MessageBox.Show("Error occurred while running Precedents mode", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_LMO_TOOLSERVER_SUGGEST.ToString(), exception.Message, exception.StackTrace, Document.AppType.ToString()));
                MessageBox.Show("Error occurred while running Precedents mode", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                HideProgressBarOnLeftPane();
            }
        }

        /// <summary>
        /// Returns 1 if the browser tab for the current citation can go back, else 0.
        /// </summary>
        public event Func<object, bool> OnGetCurrentTabGoBackEventHandler;

        /// <summary>
        /// Execute:GetCurrentTabCanGoBack
        /// </summary>
        /// <returns>bool</returns>
        public bool ExecuteGetCurrentTabCanGoBack()
        {
            // Returns false when no handler is attached; with several handlers, the multicast
            // delegate returns the value of the last one invoked.
            bool result = false;
            if (this.OnGetCurrentTabGoBackEventHandler != null)
            {
                result = this.OnGetCurrentTabGoBackEventHandler(this);
            }

            return result;
        }

        /// <summary>
        /// Returns 1 if the browser tab for the current citation can go forward, else 0.
        /// </summary>
        public event Func<object, bool> OnGetCurrentTabGoForwardEventHandler;

        /// <summary>
        /// Execute GetCurrentTabCanGoForward
        /// </summary>
        /// <returns>bool</returns>
        public bool ExecuteGetCurrentTabCanGoForward()
        {
            // Same rule as ExecuteGetCurrentTabCanGoBack: false without a handler, and the last
            // handler's result when there are several.
            bool result = false;
            if (this.OnGetCurrentTabGoForwardEventHandler != null)
            {
                result = this.OnGetCurrentTabGoForwardEventHandler(this);
            }

            return result;
        }

        /// <summary>
        /// Undo the CITES (NAV2) query and returns to the CITATION ANALYSIS (NAV1) query
        /// </summary>
        public event Action<object> OnUndoShowCitedCasesEventHandler;

        /// <summary>
        ///  Undo the CITES (NAV2) query and returns to the CITATION ANALYSIS (NAV1) query
        /// </summary>
        public void ExecuteUndoShowCitedCases()
        {
            // After the undo, LastDocumentOperation points later citator report and generic URL
            // clicks at the check-cited-documents event, and the cleared PullCitationsEventId
            // makes the next ExecuteShowCitedCases log a new pull-citations event.
            LastDocumentOperation = DocumentOperation.CheckedCitedDoc;
            PullCitationsEventId = Guid.Empty;
            if (this.OnUndoShowCitedCasesEventHandler != null)
            {
                this.OnUndoShowCitedCasesEventHandler(this);
            }
        }

        /// <summary>
        /// This event is raised when we double click on the citation shepards
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs> OnShowShepardReportEventHandler;

        /// <summary>
        /// Method to show shepard data.
        /// </summary>
        /// <param name="selectedCitation">selected citation</param>
        /// <param name="context">Context</param>
        public void ExecuteShowShepardReports(ICitation selectedCitation, Context context)
        {
            // citatorType is declared outside the try and stays empty when the citation type
            // matches no case in the switch below.
            string citatorType = string.Empty;
            try
            {
                // This exception is thrown inside the try, so the general catch below traces and
                // instruments it instead of letting it reach the caller.
                if (selectedCitation == null)
                {
                    throw new ArgumentNullException("selectedCitation");
                }

                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();

                // The tab opens the citation's report URL and is titled with its display text;
                // OpenedFromOperation is fixed to "Citation".
                eventArgs.TabLink = selectedCitation.ShepardReportUrl;
                eventArgs.SearchText = selectedCitation.Display;
                eventArgs.OpenedFromOperation = "Citation";

                string functionality = null;
                Guid parentId = Guid.NewGuid();
                Guid eventBasedId;
                // The parent event follows the last citation operation: Background uses
                // BackgroundEventId with the background functionality name, PullCitations uses
                // PullCitationsEventId with the get-document functionality name, and
                // CheckedCitedDoc or any other value uses the check-cited-documents event id and
                // leaves functionality null.
                if (LastDocumentOperation == DocumentOperation.Background)
                {
                    eventBasedId = BackgroundEventId;
                    functionality = InstrumentationFunctionality.Right_Pane_Background_Citation_Analysis.ToString();
                }
                else if (LastDocumentOperation == DocumentOperation.PullCitations)
                {
                    eventBasedId = PullCitationsEventId;
                    functionality = InstrumentationFunctionality.Right_Pane_Get_Document_Citation_Analysis.ToString();
                }
                else if (LastDocumentOperation == DocumentOperation.CheckedCitedDoc)
                {
                    eventBasedId = ShepardizeEventId;
                }
                else
                {
                    eventBasedId = ShepardizeEventId;
                }
                Guid docId = Document.DocumentId;

                // The report open is logged under a new id as a child of the chosen operation
                // event, and that id becomes the parent of whatever the handler opens; nothing is
                // logged for an empty document id.
                if (docId != Guid.Empty)
                {
                    LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PreapreHyperlinkTypeEventArguemnts("Citator Report: " + selectedCitation.Name, selectedCitation.CiteUrl, LmoAction.CitatorReport, docId);
                    LmoEventLogger.Current.InsertEvent(parentId, eventBasedId, eventInsertArgs);
                    eventArgs.ParentEventId = parentId;
                }
               
                // The brand's adaptation value decides some of the instrumentation categories
                // below.
                string adaptation = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("Adaptation");
                // Example: a "caseCitation" with CountryCode "US" gives the US court decision
                // category regardless of adaptation; a non-US one gives Legislation under "CA" and
                // the non-US category otherwise. "legisCitation" is categorised only under "CA",
                // "caseName" only outside "CA", and "legisTitle" always gets the legislation title
                // category.
                switch (selectedCitation.Type)
                {
                    case "caseCitation":
                        if (selectedCitation.CountryCode.Equals("US"))
                        {
                            citatorType = InstrumentationCategory.Citation_US_Court_Decision.ToString();
                            break;
                        }
                        if (adaptation.Equals("CA"))
                        {
                            citatorType = InstrumentationCategory.Citation_Legislation.ToString();
                        }
                        else
                        {
                            citatorType = InstrumentationCategory.Citation_Not_US_Court_Decision.ToString();
                        }

                        break;
                    case "legisCitation":
                        if (adaptation.Equals("CA"))
                        {
                            citatorType = InstrumentationCategory.Citation_Legislation.ToString();
                        }
                        break;
                    case "legisTitle":
                        citatorType = InstrumentationCategory.Citation_Legislation_Title.ToString();

                        break;
                    case "caseName":
                        if (!adaptation.Equals("CA"))
                        {
                            citatorType = InstrumentationCategory.Citation_Not_US_Court_Decision.ToString();
                        }
                        break;
                }
                // Instrumentation is logged whether or not a handler is attached.
                Instrumentation.Current.InstrumentLog(InstrumentationHelper.PrepareInstrumentationData(functionality, citatorType, Document.AppType.ToString(), null));


                if (OnShowShepardReportEventHandler != null)
                {
                    // The base Context is replaced only when a handler exists, just before it is
                    // raised, so the handler sees the context passed with this citation.
                    base.Context = context;
                    OnShowShepardReportEventHandler(this, eventArgs);
                }
            }
            catch (TelbenoServiceException telbenoExp)
            {
                // All failures are traced and instrumented under the same report-click category;
                // none propagate and no message is shown.
                AddInTrace.WriteException(telbenoExp);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_ANALYSIS_LMO_TOOLSERVER_SHEPARDCLICK.ToString(), telbenoExp.Message, telbenoExp.StackTrace, Document.AppType.ToString()));
            }
            catch (COMException comException)
            {
                AddInTrace.WriteException(comException);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_ANALYSIS_LMO_TOOLSERVER_SHEPARDCLICK.ToString(), comException.Message, comException.StackTrace, Document.AppType.ToString()));
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
                Telbeno.Lmo.Diagnostics.Instrumentation.Current.InstrumentError(InstrumentationHelper.PrepareFunctionalityErrorData(Common.ErrorCategory.STATISTICS_ANALYSIS_LMO_TOOLSERVER_SHEPARDCLICK.ToString(), exception.Message, exception.StackTrace, Document.AppType.ToString()));
            }
        }
        /// <summary>
        /// Logs the event when user opens a document from document tools
        /// </summary>
        /// <param name="searchTerm"></param>
        /// <param name="citationLink"></param>
        public void ExecuteLogGetDocumentEvent(string searchTerm, string citationLink, Guid docToolsId)
        {
            // The clipping event is logged under the caller-supplied docToolsId rather than any of
            // the event ids stored on this notifier.
            Guid id = Guid.NewGuid();
            LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PreapreHyperlinkTypeEventArguemnts(searchTerm, citationLink, LmoAction.DocumentToolsClipping, Document.DocumentId);
            LmoEventLogger.Current.InsertEvent(id, docToolsId, eventInsertArgs);
        }

        /// <summary>
        ///  This event is raised when we double click on the udled summary PDF 
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs> OnShowGenericUrlEventHandler;

        /// <summary>
        /// This method is called when double clicking on the udled summary PDF
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="tabName">tabName</param>
        public void ExecuteShowGenericUrl(string url, string tabName, string type)
        {
            BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();

            // The URL opens in a tab titled with tabName, and OpenedFromOperation is fixed to
            // "Citation".
            eventArgs.TabLink = url;
            eventArgs.SearchText = tabName;
            eventArgs.OpenedFromOperation = "Citation";
            string functionality = null;
            string citatorType = null;
            Guid id = Guid.NewGuid();
            // The event arguments are prepared once and inserted under the id of the last citation
            // operation; when LastDocumentOperation is none of the three checked values, nothing
            // is inserted and functionality stays null.
            LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PreapreHyperlinkTypeEventArguemnts(tabName, url, LmoAction.OpenGenericURLInTab, Document.DocumentId);
            if (LastDocumentOperation == DocumentOperation.Background)
            {
                LmoEventLogger.Current.InsertEvent(id, BackgroundEventId, eventInsertArgs);
                functionality = InstrumentationFunctionality.Right_Pane_Background_Citation_Analysis.ToString();
            }
            if (LastDocumentOperation == DocumentOperation.CheckedCitedDoc)
            {
                LmoEventLogger.Current.InsertEvent(id, ShepardizeEventId, eventInsertArgs);
            }
            if (LastDocumentOperation == DocumentOperation.PullCitations)
            {
                LmoEventLogger.Current.InsertEvent(id, PullCitationsEventId, eventInsertArgs);
                functionality = InstrumentationFunctionality.Right_Pane_Get_Document_Citation_Analysis.ToString();
            }
            // Citation types map to cited-item categories: "legisTitle" to cited legislation,
            // "caseName" to cited case name, and "caseCitation" or any other value to cited case.
            if (type == "legisTitle")
            {
                 citatorType = InstrumentationCategory.Citation_Cited_Legislation.ToString();
            }
            else if (type == "caseName")
            {
                citatorType = InstrumentationCategory.Citation_Cited_Case_Name.ToString();
            }
            else if (type == "caseCitation")
            {
                citatorType = InstrumentationCategory.Citation_Cited_Case.ToString();
            }
            else
            {
                citatorType = InstrumentationCategory.Citation_Cited_Case.ToString();  
            }
            eventArgs.ParentEventId = id;
            // Instrumentation is logged whether or not a handler is attached.
            Instrumentation.Current.InstrumentLog(InstrumentationHelper.PrepareInstrumentationData(functionality, citatorType, Document.AppType.ToString(), null));

            if (OnShowGenericUrlEventHandler != null)
            {
                OnShowGenericUrlEventHandler(this, eventArgs);
            }
        }

        /// <summary>
        /// Show Research Browser in Right Pane.
        /// </summary>
        /// <param name="BrowserArgs">browser data</param>
        public void ExecuteShowResearchBrowserUrl(BrowserGadgetEventArgs BrowserArgs)
        {
            try
            {
                // A non-empty search option routes the args to the search event, with that option
                // as the drop-down value; otherwise they go to the generic URL event. When the
                // selected event has no handler, nothing happens.
                if (!string.IsNullOrEmpty(BrowserArgs.SelectedOptionForSearchRB))
                {
                    if (OnSearchEventHandler != null)
                    {
                        OnSearchEventHandler(this, BrowserArgs, BrowserArgs.SelectedOptionForSearchRB);
                    }
                }
                else if (OnShowGenericUrlEventHandler != null)
                {
                    OnShowGenericUrlEventHandler(this, BrowserArgs);
                }
            }
            catch (Exception exception)
            {
                // Handler failures are only traced; the caller is not told.
                AddInTrace.WriteException(exception);
            }
        }
       
        /// <summary>
        /// Returns the URL of the current browser tab.
        /// </summary>
        public event Func<object, string> OnGetCurrentTabUrlEventHandler;

        /// <summary>
        /// Executes the get current tab URL command.
        /// </summary>
        /// <returns>URL</returns>
        public string ExecuteGetCurrentTabUrl()
        {
            // Returns an empty string when no handler is attached; with several handlers, the last
            // one's result wins.
            string result = string.Empty;

            if (this.OnGetCurrentTabUrlEventHandler != null)
            {
                result = this.OnGetCurrentTabUrlEventHandler(this);
            }

            return result;
        }

        /// <summary>
        /// Returns the Favicon URL of the current browser tab.
        /// </summary>
        public event Func<object, string> OnGetFaviconUrlEventHandler;

        /// <summary>
        /// Executes the get Favicon URL command.
        /// </summary>
        /// <returns>URL</returns>
        public string ExecuteGetFaviconUrl()
        {
            // Same rule as ExecuteGetCurrentTabUrl: an empty string without a handler.
            if (this.OnGetFaviconUrlEventHandler != null)
            {
                return this.OnGetFaviconUrlEventHandler(this);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the Title of the current browser tab.
        /// </summary>
        public event Func<object, string> OnGetCurrentTabTitleEventHandler;

        /// <summary>
        /// Executes the get current tab Title command.
        /// </summary>
        /// <returns>Title</returns>
        public string ExecuteGetCurrentTabTitle()
        {
            // Same rule as ExecuteGetCurrentTabUrl: an empty string without a handler.
            string result = string.Empty;

            if (this.OnGetCurrentTabTitleEventHandler != null)
            {
                result = this.OnGetCurrentTabTitleEventHandler(this);
            }

            return result;
        }

        /// <summary>
        /// This event is raised when entity data is to be shown
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs, EntityType> OnShowEntityEventHandler;

        /// <summary>
        /// ExecuteShowEntityData implementation. 
        /// </summary>
        /// <param name="selectedEntity">selected Entity to show entity data</param>
        /// <param name="context">Context</param>
        public void ExecuteShowEntityData(Entity selectedEntity, Context context)
        {
            // Unlike the report method, this exception is not caught here and reaches the caller.
            if (selectedEntity == null)
            {
                throw new ArgumentNullException("selectedEntity");
            }

            // Entity views are tagged with the Background operation name, as entity clicks are.
            if (Document != null)
            {
                Document.CurrentOperation = DocumentOperation.Background.ToString();
            }

            // Logging, instrumentation and the Context change all happen only when a handler is
            // attached; otherwise the call only updates CurrentOperation.
            if (OnShowEntityEventHandler != null)
            {
                string functionality;
                string citatorType=null;
                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();
                eventArgs.SearchText = selectedEntity.Display;
                eventArgs.UserText = selectedEntity.UserText;
                base.Context = context;
                EntityType entityType;
                // The entity type string picks both the pane's entity type and the instrumentation
                // category. Example: "Company" with a non-empty Companyurl becomes
                // EntityType.CompanyUrl while keeping the company category; an unrecognised string
                // falls back to TermOfArt for both.
                switch (selectedEntity.EntityType)
                {
                    case "Firm":
                        entityType = EntityType.Firm;
                        citatorType = InstrumentationCategory.Entity_Law_Firm.ToString();
                        break;
                    case "Company":
                        entityType = EntityType.Company;
                        citatorType = InstrumentationCategory.Entity_Company.ToString();
                        if (!string.IsNullOrEmpty(selectedEntity.Companyurl))
                        {
                            entityType = EntityType.CompanyUrl;
                        }break;
                    case "Attorney":
                        entityType = EntityType.Attorney;
                        citatorType = InstrumentationCategory.Entity_Attorney.ToString();
                        break;
                    case "Judge":
                        entityType = EntityType.Judge;
                        citatorType = InstrumentationCategory.Entity_Judge.ToString();
                        break;
                    case "Organization":
                        entityType = EntityType.Organization;
                        citatorType = InstrumentationCategory.Entity_Organization.ToString();
                        break;
                    case "TermOfArt":
                        entityType = EntityType.TermOfArt;
                        citatorType = InstrumentationCategory.Entity_Term_of_Art.ToString();
                        break;
                    case "Person":
                        entityType = EntityType.Person;
                        citatorType = InstrumentationCategory.Entity_Person.ToString();
                        break;
                    default:
                        entityType = EntityType.TermOfArt;
                        citatorType = InstrumentationCategory.Entity_Term_of_Art.ToString();
                        break;
                }

                // The view is logged as a child of BackgroundEventId, and instrumented with the
                // background functionality name, however the entity was reached.
                Guid id = Guid.NewGuid();
                LmoEventArguments eventInsertArgs = LmoEventLogger.Current.PrepareDefaultEventArguments(selectedEntity.Display, LmoAction.ShowEntity, Document.DocumentId);
                LmoEventLogger.Current.InsertEvent(id, BackgroundEventId, eventInsertArgs);
                eventArgs.ParentEventId = id;
                functionality = InstrumentationFunctionality.Right_Pane_Background_Citation_Analysis.ToString();
                    Instrumentation.Current.InstrumentLog(InstrumentationHelper.PrepareInstrumentationData(functionality, citatorType, Document.AppType.ToString(), null)); 
                    OnShowEntityEventHandler(this, eventArgs, entityType);
            }
        }

        /// <summary>
        /// This event is raised when the sharepoint site is to be shown
        /// </summary>
        public event Action<object> OnShowSharepointSiteEventHandler;

        /// <summary>
        /// Executes the show sharepoint site.
        /// </summary>
        public void ExecuteShowSharepointSite()
        {
            try
            {
                // The progress bar is hidden in the finally block even if the handler throws; the
                // exception still propagates.
                ShowProgressBarOnLeftPane();

                if (OnShowSharepointSiteEventHandler != null)
                {
                    OnShowSharepointSiteEventHandler(this);
                }
            }
            finally
            {
                HideProgressBarOnLeftPane();
            }
        }

        /// <summary>
        /// Sets the promary doc properites.
        /// </summary>
        /// <param name="properties">DocumentProperties</param>
        public void ExecuteSetDocumentProperties(DocumentProperties properties)
        {
            try
            {
                // A null argument is ignored; the office version is recorded before the id check,
                // so it is updated even for properties with an empty document id.
                if (null != properties)
                {
                    InstrumentationHelper.OfficeVersion = properties.OfficeVersion;
                    // Only properties with a non-empty document id replace Document; otherwise the
                    // previous Document and InitEventId stay in place.
                    if (properties.DocumentId != Guid.Empty)
                    {
                        Document = properties;
                        // The document is added to or updated in the user storage area by id
                        // before its stored init event id is read back.
                        NetworkUserStorageAreaService userStorageAreaService = NetworkUserStorageAreaService.Current;
                        userStorageAreaService.AddUpdateDocument(properties.DocumentId, properties.Name, properties.AppType);
                        string initEvent = userStorageAreaService.GetInitEvent(properties.DocumentId);

                        // A stored id is reused, so a document already known to the storage keeps
                        // the same root event; when nothing is stored, or the stored text equals
                        // Guid.Empty's string form, a new id is created.
                        if ((string.IsNullOrEmpty(initEvent)) || (initEvent.Equals(Guid.Empty.ToString())))
                        {
                            InitEventId = Guid.NewGuid();                            
                        }
                        else
                        {
                            InitEventId = Guid.Parse(initEvent);
                        }

                        if (Document.DocumentId != Guid.Empty)
                        { 
                            // The init event is inserted with Guid.Empty as its parent, making it
                            // the root under which the background, check-cited, pull-citations,
                            // search, suggest, entity and precedents events are logged.
                            LmoEventLogger.Current.InsertEvent(InitEventId, Guid.Empty, LmoEventLogger.Current.PrepareInitEventArguments(properties.Name, LmoAction.Init, Document.DocumentId,
                            
                            (Document.AppType == OfficeAppType.Excel)?"0": "1"
                            
                            )); //Excel File is Opened 0:Yes 1:No
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure, including from storage, parsing or logging, is traced and rethrown
                // as a business exception carrying the original as its inner exception.
                AddInTrace.WriteException(exception);
                throw new TelbenoBusinessException("Error setting doc properties",exception); 
            }
        }

         

        /// <summary>
        /// GetValidationView: Method to fetch selected citation
        /// </summary>
        /// <param name="dtoNavigator"></param>
        public void GetValidationView(NavigatorReturnDtoEventArgs dtoNavigator)
        {
            if (dtoNavigator == null)
            {
                // The navigator is required; every branch below reads and writes it.
                throw new ArgumentNullException("dtoNavigator");
            }

            ICitation cite = null;

            // Under the "CA" adaptation the view is taken from CurrentCitationView, otherwise from
            // CurrentCitationViewAU; both map to the same three helpers, and a view value matching
            // no case does nothing.
            if (TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("Adaptation") == "CA")
            {
                // For CA 
                switch (dtoNavigator.CurrentCitationView)
                {
                    // Cite-by-cite also highlights the found citation, through IndicateCitation in
                    // the helper.
                    case CitationViewType.CiteByCite: cite = GetCiteByCiteView(dtoNavigator, cite); break;
                    case CitationViewType.CitationsInList: GetCitationInListView(dtoNavigator); break;
                    case CitationViewType.CitationsInContext: GetCitationsInContextView(dtoNavigator); break;
                }
            }
            else
            {
                // For Other Jurisdictions
                switch (dtoNavigator.CurrentCitationViewAU)
                {
                    // Same three helpers as the "CA" branch; only the enum read from the navigator
                    // differs.
                    case CitationViewTypeAU.CiteByCite: cite = GetCiteByCiteView(dtoNavigator, cite); break;
                    case CitationViewTypeAU.CitationsInList: GetCitationInListView(dtoNavigator); break;
                    case CitationViewTypeAU.CitationsInContext: GetCitationsInContextView(dtoNavigator); break;
                }
            }
        }
               
        /// <summary>
        /// This event is raised when a link is opened on right pane
        /// </summary>
        public event Action<object, BrowserGadgetEventArgs> OnOpenLinkEventHandler;

        /// <summary>
        /// Opens a link on right pane
        /// </summary>
        /// <param name="link"></param>
        public void ExecuteOpenLinkOnRightPane(string link)
        {
            // The document is tagged "OpenLink" before the progress bar appears, when a document
            // exists.
            if (Document != null)
            {
                Document.CurrentOperation = "OpenLink";
            }
            // The progress bar is shown before the try, and the finally block hides it even when
            // the download throws; the exception then propagates to the caller.
            ShowProgressBarOnLeftPane();
            try
            {
                BrowserGadgetEventArgs eventArgs = new BrowserGadgetEventArgs();
                eventArgs.BrowserDataType = BrowserUrlType.WebSite;
                eventArgs.TabLink = link;
                // The whole page is downloaded synchronously on the calling thread only to find
                // its title; the WebClient is disposed when the block ends.
                using (WebClient client = new WebClient())
                {
                    string s = client.DownloadString(link);
                    // Takes the text of the first title element, skipping attributes and leading
                    // whitespace and stopping lazily at the first closing tag; trailing whitespace
                    // stays. Example: "<title>  Case A </title>" gives "Case A ". When there is no
                    // match, the group's Value is an empty string, so the tab gets an empty title.
                    eventArgs.SearchText = Regex.Match(s, @"\<title\b[^>]*\>\s*(?<Title>[\s\S]*?)\</title\>", RegexOptions.IgnoreCase).Groups["Title"].Value;
                }
                if (OnOpenLinkEventHandler != null)
                {
                    OnOpenLinkEventHandler(this, eventArgs);
                }
            }
            finally
            {
                HideProgressBarOnLeftPane();
            }
        }

        /// <summary>
        /// Broadcasts information on loading of research browser.
        /// </summary>
        public void ExecuteBroadCastRBLoadComplete()
        {
            // Other components are notified through the Mediator broadcast before the PaneManager
            // is told.
            Mediator.Current.Broadcast("ExecuteRBLoadComplete", null);
            PaneManager.NotifyRBLoadComplete();
        }

        /// <summary>
        /// This function is called when gadget is reloaded and the url ends with the text FOOTNOTES.
        /// </summary>
        /// <param name="queryString">The queryString which represents the url of the gadget.</param>
        /// <returns>The html document to be ditsplayed.</returns>
        public XDocument RefreshGadget(string queryString)
        {
            if (string.IsNullOrEmpty(queryString))
            {
                // Empty input is rejected with ArgumentNullException before any placeholder
                // replacement or query.
                throw new ArgumentNullException("queryString");
            }

            //replace the jurisdiction id from the query string:
            string jurisId;
            // The jurisdiction placeholder is filled with the user's default jurisdiction id
            // before the query runs.
            if (queryString.IndexOf("%JURISDICTION_ID%", StringComparison.OrdinalIgnoreCase) != -1)
            {
                jurisId = Preferences.Current.DefaultJurisdiction.JurisdictionId;
                queryString = queryString.Replace("%JURISDICTION_ID%", jurisId);
            }
            try
            {
                // Service exceptions from the query are caught below, shown in a message box, and
                // the method returns null.
                XDocument responseData = ServiceClient.Current.RunQuery(queryString);
                // Wrapping the configuration document in a new XDocument makes a deep copy, so the
                // attribute edits below do not change the shared ServiceClient configuration.
                XDocument returnDoc = new XDocument(ServiceClient.Current.ConfigurationDocument);

                IEnumerable<XElement> dataElements = responseData.Descendants("Data");
                // When the response has no Data element, the method skips to the final return null
                // without showing any message.
                if (dataElements != null && dataElements.Count() > 0)
                {
                    XElement data = dataElements.First();
                    // Only the first Data element is used, and its Page attribute picks the
                    // configuration Page by Id; a missing attribute or an Id matching no Page
                    // throws, which ends in the generic catch, a message box and a null result.
                    string pageId = data.Attribute("Page").Value;
                    //Find the corresponding <Page> element from the configuration document
                    //(using the Id attribute of the Page element)
                    XElement pageNode = (from node in returnDoc.Descendants("Page")
                                         where node.Attribute("Id").Value == pageId
                                         select node).First<XElement>();

                    // Each attribute anywhere inside the page whose value equals a Datum's Id is
                    // overwritten with that Datum's text. Example: an attribute Url="q1" and a
                    // Datum with Id="q1" and text "abc" leave Url="abc"; attributes matching no
                    // Datum Id keep their values.
                    var data_page =
                                    from datum in data.Descendants("Datum")
                                    from attrib in pageNode.DescendantsAndSelf().Attributes()
                                    where attrib.Value == datum.Attribute("Id").Value
                                    select new
                                    {
                                        attrib,
                                        datum
                                    };

                    foreach (var item in data_page)
                    {
                        item.attrib.Value = item.datum.Value;
                    }

                    // ReloadUrl elements are substituted into the page the same way as Datum
                    // elements, by matching attribute values to their Id.
                    var url_data =
                                    from datum in data.Descendants("ReloadUrl")
                                    from attrib in pageNode.DescendantsAndSelf().Attributes()
                                    where attrib.Value == datum.Attribute("Id").Value
                                    select new
                                    {
                                        attrib,
                                        datum
                                    };

                    foreach (var item in url_data)
                    {
                        item.attrib.Value = item.datum.Value;
                    }

                    var Imgs = from dataNode in pageNode.Descendants()
                               where dataNode.Attribute("Image") != null
                               select dataNode;

                    // Each Image attribute in the page's descendants is replaced with the encoded
                    // image string returned by the ServiceClient for its current value.
                    foreach (XElement dataNode in Imgs)
                    {
                        dataNode.Attribute("Image").Value = ServiceClient.Current.GetStringEncodedImage(dataNode.Attribute("Image").Value);
                    }

                    // The result is a new document holding a copy of the resolved Page element
                    // only.
                    return new XDocument(pageNode);
                }
            }
            catch (ServerException)
            {
                // Server, service and other failures each show a message box and then fall through
                // to the null return, so callers must handle null.
                System.Windows.Forms.MessageBox.Show("Error occurred while reloading the gadget", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (TelbenoServiceException telbenoExp)
            {
                System.Windows.Forms.MessageBox.Show(telbenoExp.Message, TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Error occurred while reloading the gadget", TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleBrandValue("MessageBoxCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// ExecuteContextChanged
        /// </summary>
        /// <param name="context">Context</param>
        public void ExecuteContextChanged(Context context)
        {
            // The Context set here is what ReadConfigNodes, the navigation-list builder and the
            // citation view helpers read later.
            this.Context = context;
        }

        /// <summary>
        /// ReadConfigNodes
        /// </summary>
        /// <param name="searchText"> searchText</param>
        /// <param name="pageId"> pageId</param>
        /// <returns> Configuration document</returns>
        public XDocument ReadConfigNodes(string searchText, string pageId)
        {
            // Same routing as the three-argument overload, with no additional parameters.
            return this.ReadConfigNodes(searchText, pageId, null);
        }
        
        /// <summary>
        /// This function calls service and gets back Configuration xml node. 
        /// This navigates  Page node to Gadget node. Data/URL nodes are resolved and the resolved URL and Data is feed 
        /// into Configuration xml.
        /// </summary>
        /// <param name="searchText">Search text used while doing navigation.</param>
        /// <param name="pageId">PageId of the page and will correspond to Page/@Id node in Configuration xml.</param>
        /// <param name="additionalParameters">Additional parameters coming from plugin</param>
        /// <returns>Configuration xml node with URL and Data resolved</returns>
        public XDocument ReadConfigNodes(string searchText, string pageId, string additionalParameters)
        {
            //Check for Switches
            string config = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("BackgroundWithDUI");

            // When the "BackgroundWithDUI" switch is "false" and the request comes from a
            // background operation, data is fetched directly, without the additional parameters,
            // and the other routes are skipped.
            if (config == "false" && additionalParameters == DocumentOperation.Background.ToString())  
            {
                return ResolveSearchTypeData(searchText, pageId, null);
            }
            else
            {
                // A "report" page (compared case-insensitively) and valid entity page ids are
                // resolved from the current Context's fragment elements instead of the service.
                if (string.Compare(pageId, "report", StringComparison.CurrentCultureIgnoreCase) == 0) 
                {
                    return CommunicationHelper.ResolveAnalysisData(Context.FragmentElements, searchText, pageId);
                }
                else if (CommunicationHelper.IsValidEntityType(pageId))
                {
                    return CommunicationHelper.ResolveEntityData(Context.FragmentElements, searchText, pageId);
                }
                else
                {
                    // For handling New page, No data retrived on Error Page
                    if (string.IsNullOrEmpty(searchText))
                    {
                        // With no search text, only the page template is resolved; with search
                        // text, the service is queried through ResolveSearchTypeData.
                        return CommunicationHelper.ResolveNewPageData(pageId);
                    }
                    else
                    {
                        //when searchText is not empty
                        return ResolveSearchTypeData(searchText, pageId, additionalParameters);
                    }
                }
            }

        }        

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the PaneNotifier class.
        /// </summary>
        /// <param name="parent">Parent.</param>
        /// <param name="pipeName">Address of the pipe.</param>
        /// <param name="paneManager">The PaneManager which initializes the notifier.</param>
        public RightPaneNotifier(IntPtr parent, string pipeName, IPaneManager paneManager)
        {
            // The pane handle given here addresses every command sent through the inherited
            // Execute.
            this.CustomPaneHandle = parent;
            // AppId "1" is passed to the service in ExecuteGetCitations and ResolveSearchTypeData.
            this.AppId = "1";
            this.PipeName = pipeName;
            this.PaneManager = paneManager;
            // An empty DocumentProperties stands until ExecuteSetDocumentProperties supplies one
            // with a non-empty id, so members that read Document do not meet null before then.
            this.InitDocumentObject();
            this.PManager = new ProgressBarManger();
            // The dispatcher of the constructing thread is captured; the marquee methods post to
            // it and ExecuteGetCitations passes it to the service, so the notifier needs to be
            // created on the UI thread whose dispatcher should run those updates.
            DispatcherObject = System.Windows.Threading.Dispatcher.CurrentDispatcher;

        }

        #endregion

        #region NotifierExecutionMethods
        /// <summary>
        /// Tab Changed.
        /// </summary>
        /// <param name="Url">Url.</param>
        /// <param name="TabID">TabID.</param>
        public void TabChanged(string Url, Guid TabID)
        {
            // Passes the URL and tab id, in that order, as the arguments of the tab-changed
            // command.
            this.Execute(this.CustomPaneHandle, "ExecuteTabChanged", null, Url, TabID);
        }

        /// <summary>
        /// Update Theme.
        /// </summary>
        public void UpdateTheme()
        {
            // Sends the theme command with no arguments.
            this.Execute(this.CustomPaneHandle, "ExecuteUpdateTheme", null);
        }

        /// <summary>
        /// Url Changed.
        /// </summary>
        /// <param name="Url">Url.</param>
        /// <param name="TabID">TabID.</param>
        public void UrlChanged(string Url, Guid TabID)
        {
            // Same argument layout as TabChanged, under the url-changed command name.
            this.Execute(this.CustomPaneHandle, "ExecuteUrlChanged", null, Url, TabID);
        }

        /// <summary>
        /// Perform Copy.
        /// </summary>
        /// <param name="type">type.</param>
        /// <param name="text">text.</param>
        /// <param name="cite">cite.</param>
        public void PerformCopy(int type, string text, string cite)
        {
            // The copy request goes out as a Mediator broadcast, not through the pane handle;
            // type, text and cite are passed in that order.
            Mediator.Current.Broadcast("ExecutePerformCopy", type, text, cite);
        }

        /// <summary>
        /// Show Progress Bar On Left Pane.
        /// </summary>
        public void ShowProgressBarOnLeftPane()
        {
            // Paired with HideProgressBarOnLeftPane; most Execute methods here call this before
            // raising their event and hide the bar in a finally block.
            this.Execute(this.CustomPaneHandle, "ExecuteShowPrgressBarOnLeftPane", null);
        }

        /// <summary>
        /// Hide Progress Bar On Left Pane.
        /// </summary>
        public void HideProgressBarOnLeftPane()
        {
            // Sent with one null argument after the null, unlike the show command, which sends
            // none.
            this.Execute(this.CustomPaneHandle, "ExecuteHideProgressBarOnLeftPane", null, null);
        }

        /// <summary>
        /// Perform Undo Indicate Citation.
        /// </summary>
        public void UndoIndicateCitation()
        {
            // Called at the end of the list and in-context view helpers to clear any citation
            // highlighted by IndicateCitation.
            this.Execute(this.CustomPaneHandle, "ExecuteUndoIndicateCitation", null);
        }

        /// <summary>
        /// Close Custom Task Pane.
        /// </summary>
        public void CloseCustomTaskPane()
        {
            // Sends the close command with no arguments.
            this.Execute(this.CustomPaneHandle, "ExecuteCloseCustomTaskPane", null);
        }

        /// <summary>
        /// execute Insert Citation.
        /// </summary>
        public void ExecuteInsertCitation()
        {
            // Sends the insert command with no arguments.
            this.Execute(this.CustomPaneHandle, "ExecuteInsertCitation", null);
        }

        /// <summary>
        /// Indicate Citation.
        /// </summary>
        /// <param name="cite">cite.</param>
        public void IndicateCitation(ICitation cite)
        {
            // The citation object itself is the command argument; GetCiteByCiteView calls this
            // even when no citation was found, passing null.
            this.Execute(this.CustomPaneHandle, "ExecuteIndicateCitation", null, cite);
        }

        /// <summary>
        /// this function will send the opened tab count info to right pane to manage the validation tab.
        /// </summary>
        /// <param name="tabCount">No of tabs currently opened</param>
        public void OnTabCountChanged(int tabCount)
        {
            // Passes the current tab count as the only argument.
            this.Execute(this.CustomPaneHandle, "ExecuteOnTabCountChanged", null, tabCount);

        }

        /// <summary>
        /// will notify that the 'validation tab' is closed from C#
        /// </summary>
        public void ValidationTabClosed()
        {
            // Sends the command with no arguments.
            this.Execute(this.CustomPaneHandle, "ExecuteValidationTabClosed", null);
        }

        /// <summary>
        /// will notify that the 'Pinned items tab' is closed from C#
        /// </summary>
        public void PinnedTabClosed(int pinCount)
        {
            // Uses the same command name as ClosePinnedItemsTab but adds the pin count as an
            // argument.
            this.Execute(this.CustomPaneHandle, "ExecuteClosePinnedItemsTab", null, pinCount);
        }
        /// <summary>
        /// Method Added to Increase the StatusBar length of progressbar by 1 Step
        /// To Sync the progress Bar related methods in ProgressBarControl from Server
        /// </summary>
        public void ExecuteMarqueeShowProgressBarOnRightPane(string type)
        {
            // BeginInvoke queues the call on the dispatcher captured in the constructor at Render
            // priority and returns at once, so this can be called from any thread, and the control
            // is updated later on the UI thread.
            DispatcherObject.BeginInvoke(new Action(() => MarqueeProgressBarManager.ShowMarqueeProgressControl(false, type)),
                                        DispatcherPriority.Render);
        }
        /// <summary>
        /// Method Added to restore the original StatusBar length 
        /// Sync the progress Bar related methods in ProgressBarControl from Server
        /// </summary>
        public void ExecuteUndoMarqueeShowProgressBarOnRightPane()
        {
            // Unlike the other three marquee methods, this runs synchronously on the calling
            // thread instead of being posted to the dispatcher.
            MarqueeProgressBarManager.UndoMarqueeProgressControl(false);
        }
        /// <summary>
        /// Method Added to Decrease the StatusBar length of progressbar by 1 Step
        /// To Sync the progress Bar related methods in ProgressBarControl from Server
        /// </summary>
        public void ExecuteMarqueeHideProgressBarOnRightPane()
        {
            // Queued on the captured dispatcher at Render priority, like the show method, so it
            // runs after work already queued at higher priority.
            DispatcherObject.BeginInvoke(new Action(() => MarqueeProgressBarManager.ClearMarqueeProgressControl()),
                                        DispatcherPriority.Render);
        }
        /// <summary>
        /// Method Added to restore the original StatusBar length 
        /// Sync the progress Bar related methods in ProgressBarControl from Server
        /// </summary>
        public void ExecuteUndoMarqueeHideProgressBarOnRightPane()
        {
            // Queued the same way as ExecuteMarqueeHideProgressBarOnRightPane.
            DispatcherObject.BeginInvoke(new Action(() => MarqueeProgressBarManager.ClearUndoMarqueeProgressControl()),
                                        DispatcherPriority.Render);
        }
        #endregion        

        #region Private Methods

        /// <summary>
        /// Creates the document properties object.
        /// </summary>
        private void InitDocumentObject()
        {
            // Gives Document a non-null starting value; the constructor calls this.
            Document = new DocumentProperties();
        }

        /// <summary>
        /// Gets the context based data from the service and resolves it into the configuration page.
        /// </summary>
        /// <param name="searchText">search text</param>
        /// <param name="pageId">page id</param>
        /// <param name="additionalParameters">additional parameters</param>
        /// <returns>Configuration page with data resolved</returns>
        private XDocument ResolveSearchTypeData(string searchText, string pageId, string additionalParameters)
        {
            string jurisdictionId = Preferences.Current.DefaultJurisdiction.JurisdictionId;
            // The adaptation value picks the NZ-specific decoding applied below.
            string adaptation = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("Adaptation");
            // A null response returns null before the configuration is copied.
            XDocument responseData = ServiceClient.Current.GetContextBasedData(searchText, jurisdictionId, this.AppId, pageId, additionalParameters);
            if (responseData == null)
            {
                return null;
            }

            // A deep copy of the configuration, so the substitutions below do not change the
            // ServiceClient's shared configuration document.
            XDocument configDoc = new XDocument(ServiceClient.Current.ConfigurationDocument);

            // Every Data element is paired with every configuration Page whose Id equals that Data
            // element's Page attribute, so one response can fill several pages of the copy.
            var pageDataPairs = from data in responseData.Descendants("Data")
                                from pageItem in configDoc.Descendants("Page")
                                where pageItem.Attribute("Id").Value == data.Attribute("Page").Value
                                select new
                                {
                                    data,
                                    pageItem
                                };

            foreach (var pageDataPair in pageDataPairs)
            {
                // Attributes inside the paired page whose value equals a Datum's Id receive the
                // Datum's text, as in RefreshGadget.
                var data_page = from datum in pageDataPair.data.Descendants("Datum")
                                from attrib in pageDataPair.pageItem.DescendantsAndSelf().Attributes()
                                where attrib.Value == datum.Attribute("Id").Value
                                select new
                                {
                                    attrib,
                                    datum
                                };

                foreach (var item in data_page)
                {
                    // For the four listed attribute values, "Forms & Precedents" in the datum text
                    // becomes "Precedents"; the datum element is changed in place before its text
                    // is copied into the attribute.
                    if (item.attrib.Value.Equals("FormsPrecedents882") || item.attrib.Value.Equals("FormsPrecedents883") || item.attrib.Value.Equals("249") || item.attrib.Value.Equals("2-telbeno104"))
                    {
                        item.datum.Value = item.datum.Value.Replace("Forms & Precedents", "Precedents");
                    }

                    // Under the "NZ" adaptation the datum text is URL-decoded and passed through
                    // RemoveDiacriticsForMacrons before assignment; other adaptations copy it
                    // unchanged.
                    if (adaptation.Equals("NZ"))
                    {
                        item.attrib.Value = CommonFunctions.RemoveDiacriticsForMacrons(HttpUtility.UrlDecode(item.datum.Value));
                    }
                    else
                    {
                        item.attrib.Value = item.datum.Value;
                    }
                }

                // ReloadUrl elements are substituted the same way, including the NZ decoding.
                var url_data = from datum in pageDataPair.data.Descendants("ReloadUrl")
                               from attrib in pageDataPair.pageItem.DescendantsAndSelf().Attributes()
                               where attrib.Value == datum.Attribute("Id").Value
                               select new
                               {
                                   attrib,
                                   datum
                               };

                foreach (var item in url_data)
                {
                    if (adaptation.Equals("NZ"))
                    {
                        item.attrib.Value = CommonFunctions.RemoveDiacriticsForMacrons(HttpUtility.UrlDecode(item.datum.Value));
                    }
                    else
                    {
                        item.attrib.Value = item.datum.Value;
                    }
                }
            }

            // The returned page is picked from the first attribute of the first Data element, by
            // position rather than by name, and replaces the pageId argument; First throws
            // InvalidOperationException when the response has no Data element or no Page matches.
            pageId = responseData.Descendants("Data").First().FirstAttribute.Value;
            XElement pageNode = (from node in configDoc.Descendants("Page")
                                 where node.Attribute("Id").Value == pageId
                                 select node).First();

            var Imgs = from dataNode in pageNode.Descendants()
                       where dataNode.Attribute("Image") != null
                       select dataNode;

            // Image attributes of the chosen page are replaced with encoded image strings from the
            // ServiceClient.
            foreach (XElement dataNode in Imgs)
            {
                dataNode.Attribute("Image").Value = ServiceClient.Current.GetStringEncodedImage(dataNode.Attribute("Image").Value);
            }

            // Only a copy of the chosen page is returned, even when other pages were filled above.
            configDoc = new XDocument(pageNode);
            return configDoc;
        }

        /// <summary>
        /// Builds the navigation list with one entry per signal group of the citations.
        /// </summary>
        /// <param name="navDTO">navigator</param>
        /// <param name="citationToBeAdded">citation analysis entry</param>
        /// <param name="count">count</param>
        /// <param name="citeContexts">cite contexts without signal</param>
        /// <returns>last added citation analysis entry</returns>
        private CitationAnalysis BuildNavigationListForAll(NavigatorReturnDtoEventArgs navDTO, CitationAnalysis citationToBeAdded, int count, out IEnumerable<CiteContext> citeContexts)
        {
            // The contexts whose signal is -1 are filtered lazily from the current Context and
            // passed out unevaluated.
            citeContexts = Context.CiteContexts.Where(f => f.Signal == -1);

            // The first row uses signal id -2 and counts every citation. Example: citations with
            // signals 0, 0, 5 and -1 give rows -2 (count "4"), 0 ("2"), 5 ("1") and -1 ("1").
            Array signalArray = Context.Citations.ToArray();
            citationToBeAdded = CreateCitation(citationToBeAdded, -2, signalArray, true);
            navDTO.NavigationView.Add(citationToBeAdded);

            // Signal groups are added in a fixed order, 0 to 7, then 18 to 23, then 105 to 107,
            // and a row is added only when its group has at least one citation.
            for (int signal = 0; signal < 8; signal++)
            {
                signalArray = Context.Citations.Where(f => f.Signal == signal).ToArray();
                if (signalArray.Length > 0)
                {
                    citationToBeAdded = CreateCitation(citationToBeAdded, signal, signalArray, true);
                    navDTO.NavigationView.Add(citationToBeAdded);
                }
            }

            for (int signal = 18; signal < 24; signal++)
            {
                signalArray = Context.Citations.Where(f => f.Signal == signal).ToArray();
                if (signalArray.Length > 0)
                {
                    citationToBeAdded = CreateCitation(citationToBeAdded, signal, signalArray, true);
                    navDTO.NavigationView.Add(citationToBeAdded);
                }
            }

            for (int signal = 105; signal < 108; signal++)
            {
                signalArray = Context.Citations.Where(f => f.Signal == signal).ToArray();
                if (signalArray.Length > 0)
                {
                    citationToBeAdded = CreateCitation(citationToBeAdded, signal, signalArray, true);
                    navDTO.NavigationView.Add(citationToBeAdded);
                }
            }

            // This loop visits -1 and -3 and skips -2, whose row already holds all citations;
            // these rows are created without an image.
            for (int signal = -1; signal > -4; signal--)
            {
                if (signal != -2)
                {
                    signalArray = Context.Citations.Where(f => f.Signal == signal).ToArray();
                    if (signalArray.Length > 0)
                    {
                        citationToBeAdded = CreateCitation(citationToBeAdded, signal, signalArray, false);
                        navDTO.NavigationView.Add(citationToBeAdded);
                    }
                }
            }

            // Groups 485 and -485 follow, each added only when present.
            signalArray = Context.Citations.Where(f => f.Signal == 485).ToArray();
            if (signalArray.Length > 0)
            {
                citationToBeAdded = CreateCitation(citationToBeAdded, 485, signalArray, true);
                navDTO.NavigationView.Add(citationToBeAdded);
            }

            signalArray = Context.Citations.Where(f => f.Signal == -485).ToArray();
            if (signalArray.Length > 0)
            {
                citationToBeAdded = CreateCitation(citationToBeAdded, -485, signalArray, true);
                navDTO.NavigationView.Add(citationToBeAdded);
            }

            // The -404 group is listed only under the "AU" or "NZ" adaptation.
            if (TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("Adaptation").Equals("AU") || TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("Adaptation").Equals("NZ"))
            {
                signalArray = Context.Citations.Where(f => f.Signal == -404).ToArray();
                if (signalArray.Length > 0)
                {
                    citationToBeAdded = CreateCitation(citationToBeAdded, -404, signalArray, true);
                    navDTO.NavigationView.Add(citationToBeAdded);
                }
            }

            // Returns the last row added, which is the all-citations row when no group has
            // citations.
            return citationToBeAdded;
        }

        /// <summary>
        /// Creates a citation analysis entry for a signal.
        /// </summary>
        /// <param name="citationToBeAdded">citation analysis entry</param>
        /// <param name="signalId">signal id</param>
        /// <param name="signalArray">citations of the signal</param>
        /// <param name="setImage">whether the signal image is set</param>
        /// <returns>citation analysis entry</returns>
        private static CitationAnalysis CreateCitation(CitationAnalysis citationToBeAdded, int signalId, Array signalArray, bool setImage)
        {
            // The count is formatted as a string with the "G" format in the current culture, and
            // the title and image come from SignalList for the signal id; with setImage false the
            // image location is an empty string.
            return new CitationAnalysis
            {
                SignalId = signalId,
                Count = signalArray.Length.ToString("G", CultureInfo.CurrentCulture),
                NameOfCitationType = SignalList.GetTitle(signalId),
                ImageLocation = setImage ? SignalList.GetImageLocation(signalId) : string.Empty,
                StoryType = WordStoryType.None
            };
        }

        /// <summary>
        /// Gets the citation for the cite by cite view.
        /// </summary>
        /// <param name="dtoNavigator">navigator</param>
        /// <param name="cite">citation</param>
        /// <returns>selected citation</returns>
        private ICitation GetCiteByCiteView(NavigatorReturnDtoEventArgs dtoNavigator, ICitation cite)
        {
            int totalCount = 0;
            // Without a story type the citations are filtered by signal only; -2 means no signal
            // filter.
            if (dtoNavigator.StoryType == WordStoryType.None)
            {
                if (dtoNavigator.SignalId == -2)
                {
                    // Start is 1-based, hence the Skip of Start - 1. Example: Start 3 with signal
                    // 5 returns the third citation whose Signal is 5, or null when fewer than
                    // three exist.
                    cite = Context.Citations.Skip(dtoNavigator.Start - 1).FirstOrDefault();
                    totalCount = Context.Citations.Count();
                }
                else
                {
                    cite = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId).Skip(dtoNavigator.Start - 1).FirstOrDefault();
                    totalCount = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId).Count();
                }
            }
            else
            {
                // With a story type, only citations having at least one offset in that story are
                // considered, matched by comparing the integer value of the story type.
                int storyType = (int)dtoNavigator.StoryType;
                if (dtoNavigator.SignalId == -2)
                {
                    cite = Context.Citations.Where(c => c.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).Skip(dtoNavigator.Start - 1).FirstOrDefault();
                    totalCount = Context.Citations.Where(s => s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).Count();
                }
                else
                {
                    cite = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId && s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).Skip(dtoNavigator.Start - 1).FirstOrDefault();
                    totalCount = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId && s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).Count();
                }
            }

            // Url and TotalNumber are updated only when a citation was found; otherwise the
            // navigator keeps its previous values.
            if (cite != null)
            {
                dtoNavigator.Url = cite.CiteUrl;
                dtoNavigator.TotalNumber = totalCount;
            }

            // The citation is highlighted through the pane command even when it is null.
            IndicateCitation(cite);
            return cite;
        }

        /// <summary>
        /// Fills the navigator for the citations in context view.
        /// </summary>
        /// <param name="dtoNavigator">navigator</param>
        private void GetCitationsInContextView(NavigatorReturnDtoEventArgs dtoNavigator)
        {
            CiteContext citeContext = null;
            Array citations = null;
            // Signal -2 pages over every context and citation; any other value filters both by
            // that signal.
            if (dtoNavigator.SignalId == -2)
            {
                // Start picks the 1-based context, and citations are paged ten at a time. Example:
                // Start 2 skips 10 citations and takes the next 10, citations 11 to 20.
                citeContext = Context.CiteContexts.Skip(dtoNavigator.Start - 1).FirstOrDefault();
                citations = Context.Citations.Skip((dtoNavigator.Start - 1) * 10).Take(10).ToArray();
                // In the -2 branch TotalNumber is set to the number of citations; the lastContext
                // step below may then overwrite it.
                dtoNavigator.TotalNumber = Context.Citations.Count();
            }
            else
            {
                citeContext = Context.CiteContexts.Where(f => f.Signal == dtoNavigator.SignalId).Skip(dtoNavigator.Start - 1).FirstOrDefault();
                citations = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId).Skip((dtoNavigator.Start - 1) * 10).Take(10).ToArray();
            }

            // With no context at Start, the navigator is left unchanged and only the highlight is
            // cleared.
            if (citeContext != null)
            {
                // With a non-empty "CinConTemplate" setting, the URL is built from the template
                // and the citation list; without one, the context's own Href is used.
                string template = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("CinConTemplate");
                string citationList = string.Empty;
                if (!string.IsNullOrEmpty(template) && citations != null)
                {
                    foreach (ICitation citation in citations)
                    {
                        // An empty Link is filled from Display; the change stays on the citation
                        // object in the Context.
                        if (string.IsNullOrEmpty(citation.Link))
                        {
                            citation.Link = citation.Display;
                        }

                        // Each citation adds "value~kind|". Under "CA" every citation adds its
                        // Link with "citation". Otherwise signals 485 and -485 add the Link with
                        // "ambigous" even when a FallBack exists; a non-empty FallBack replaces
                        // the Link, with "URambigous" for signal -404 and "citation" otherwise;
                        // without a FallBack, -404 gives "URambigous" and the rest "citation".
                        if (TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("Adaptation") == "CA")
                        {
                            citationList = citationList + citation.Link + "~citation|";
                        }
                        else if (citation.Signal == 485 || citation.Signal == -485)
                        {
                            citationList = citationList + citation.Link + "~ambigous|";
                        }
                        else if (!string.IsNullOrEmpty(citation.FallBack))
                        {
                            if (citation.Signal == -404)
                            {
                                citationList = citationList + citation.FallBack + "~URambigous|";
                            }
                            else
                            {
                                citationList = citationList + citation.FallBack + "~citation|";
                            }
                        }
                        else if (citation.Signal == -404)
                        {
                            citationList = citationList + citation.Link + "~URambigous|";
                        }
                        else
                        {
                            citationList = citationList + citation.Link + "~citation|";
                        }
                    }

                    // Drops the trailing "|". Example: Links "A" and "B" with signal 0 give
                    // "A~citation|B~citation".
                    citationList = citationList.Remove(citationList.Length - 1, 1);
                    // The %pageno% placeholder is filled with the context's Start before
                    // formatting.
                    if (template.Contains("%pageno%"))
                    {
                        template = template.Replace("%pageno%", citeContext.Start.ToString());
                    }

                    // The URL-encoded list is inserted as the template's {0} argument.
                    dtoNavigator.Url = string.Format(template, HttpUtility.UrlEncode(citationList));
                }
                else
                {
                    dtoNavigator.Url = citeContext.Href;
                }

                // The navigator's Start and End are replaced by the context's range, so the value
                // passed in as a 1-based context index comes back as that context's range.
                dtoNavigator.Start = citeContext.Start;
                dtoNavigator.End = citeContext.End;

                // For a non-zero signal, TotalNumber becomes the End of the last context with the
                // same signal, when one exists.
                if (dtoNavigator.SignalId != 0)
                {
                    CiteContext lastContext = Context.CiteContexts.Where(f => f.Signal == dtoNavigator.SignalId).LastOrDefault();
                    if (lastContext != null)
                    {
                        dtoNavigator.TotalNumber = lastContext.End;
                    }
                }
            }

            // Clears any citation highlight left by the cite-by-cite view.
            UndoIndicateCitation();
        }

        /// <summary>
        /// Fills the navigator for the citations in list view.
        /// </summary>
        /// <param name="dtoNavigator">navigator</param>
        private void GetCitationInListView(NavigatorReturnDtoEventArgs dtoNavigator)
        {
            Array citations = null;
            // The static list is cleared first, so it holds only this call's citations afterwards;
            // it is shared with every other instance through the static field.
            entireCitationsArrayList = null;
            int totalCount = 0;
            // The same filters as GetCiteByCiteView, except that all matching citations are kept;
            // -2 means no signal filter and a story type limits the list to citations with an
            // offset in that story.
            if (dtoNavigator.StoryType == WordStoryType.None)
            {
                if (dtoNavigator.SignalId == -2)
                {
                    citations = Context.Citations.ToArray();
                    entireCitationsArrayList = Context.Citations.ToArray();
                    totalCount = Context.Citations.Count();
                }
                else
                {
                    citations = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId).ToArray();
                    entireCitationsArrayList = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId).ToArray();
                    totalCount = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId).Count();
                }
            }
            else
            {
                int storyType = (int)dtoNavigator.StoryType;
                if (dtoNavigator.SignalId == -2)
                {
                    citations = Context.Citations.Where(c => c.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).ToArray();
                    entireCitationsArrayList = Context.Citations.Where(c => c.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).ToArray();
                    totalCount = Context.Citations.Where(s => s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).Count();
                }
                else
                {
                    citations = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId && s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).ToArray();
                    entireCitationsArrayList = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId && s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).ToArray();
                    totalCount = Context.Citations.Where(s => s.Signal == dtoNavigator.SignalId && s.Offsets.Where(o => (int)o.WordStoryType.WordStoryType == storyType).Count() > 0).Count();
                }
            }

            if (citations != null)
            {
                // The visible HTML starts at Start - 1, while the full HTML starts at 0 and is
                // pushed to the delivery gadget's full browser.
                string htmlData = HtmlConverter.ConvertCitationsToHtml(citations, dtoNavigator.Start - 1, dtoNavigator.SignalId, dtoNavigator.CurrentAnalysisIndex, dtoNavigator.StoryType);
                entireCitationHtmlData = HtmlConverter.ConvertCitationsToHtml(entireCitationsArrayList, 0, dtoNavigator.SignalId, dtoNavigator.CurrentAnalysisIndex, dtoNavigator.StoryType);
                DeliveryGadget.updateFullBrowser(entireCitationHtmlData);
                // After this step the navigator describes one page holding the whole list:
                // TotalNumber and End are the count and Start is 1.
                dtoNavigator.TotalNumber = totalCount;
                dtoNavigator.End = dtoNavigator.TotalNumber;
                dtoNavigator.Start = 1;
                // Checkbox keys saved as checked regain their state in the HTML: each occurrence
                // of the key followed by a space gains "CHECKED". Example: a checked key "cb1"
                // turns "cb1 " into "cb1 CHECKED".
                foreach (KeyValuePair<string, bool> checkBox in BrowserGadget.checkBoxState)
                {
                    if (checkBox.Value && htmlData.Contains(checkBox.Key + " "))
                    {
                        htmlData = htmlData.Replace(checkBox.Key + " ", checkBox.Key + " CHECKED");
                    }
                }

                dtoNavigator.HtmlData = htmlData;
            }

            // Clears any citation highlight left by the cite-by-cite view.
            UndoIndicateCitation();
        }

        #endregion

        #region IRightPaneNotifier Members

        string IRightPaneNotifier.AppId
        {
            // These explicit interface members read and write the inherited base values, so
            // changes made through IRightPaneNotifier and those made through this class refer to
            // the same state.
            get { return base.AppId; }
            set { base.AppId = value; }
        }

        Context IRightPaneNotifier.Context
        {
            // Context set here is the same base Context read by the navigation and configuration
            // methods above.
            get { return base.Context; }
            set { base.Context = value; }
        }

        IntPtr IRightPaneNotifier.CustomPaneHandle
        {
            // The handle stored here is the one every Execute command is addressed with.
            get { return base.CustomPaneHandle; }
            set { base.CustomPaneHandle = value; }
        }

        IntPtr IRightPaneNotifier.WpfHandle
        {
            // Forwards to the inherited WpfHandle value.
            get { return base.WpfHandle; }
            set { base.WpfHandle = value; }
        }

        #endregion
    }


}
