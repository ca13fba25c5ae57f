namespace Telbeno.Lmo.Server
{
    /// <summary>
    /// The right pane that creates the notifier; it hands itself in.
    /// </summary>
    public interface IPaneManager
    {
        /// <summary>
        /// Tells the right pane that the research browser has loaded.
        /// </summary>
        void NotifyRBLoadComplete();
    }
}
