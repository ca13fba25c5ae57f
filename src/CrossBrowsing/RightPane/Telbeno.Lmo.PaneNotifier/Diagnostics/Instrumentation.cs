namespace Telbeno.Lmo.Diagnostics
{
    using System.Diagnostics;

    /// <summary>
    /// Sends instrumentation records; here they are written to the trace.
    /// </summary>
    public class Instrumentation
    {
        /// <summary>
        /// Gets the instrumentation of the add-in.
        /// </summary>
        public static Instrumentation Current { get; } = new Instrumentation();

        /// <summary>
        /// Records an error.
        /// </summary>
        /// <param name="data">record built by InstrumentationHelper</param>
        public void InstrumentError(string data)
        {
            Trace.TraceError("Instrumentation error: " + data);
        }

        /// <summary>
        /// Records the use of a functionality.
        /// </summary>
        /// <param name="data">record built by InstrumentationHelper</param>
        public void InstrumentLog(string data)
        {
            Trace.TraceInformation("Instrumentation: " + data);
        }
    }

    /// <summary>
    /// Builds instrumentation records.
    /// </summary>
    public static class InstrumentationHelper
    {
        /// <summary>
        /// Gets or sets the version of Office, written in every record.
        /// </summary>
        public static string OfficeVersion { get; set; }

        /// <summary>
        /// Builds the record of an error.
        /// </summary>
        /// <param name="category">category of the error</param>
        /// <param name="message">message of the error</param>
        /// <param name="stackTrace">stack trace of the error</param>
        /// <param name="appType">Office application</param>
        /// <returns>record</returns>
        public static string PrepareFunctionalityErrorData(string category, string message, string stackTrace, string appType)
        {
            return string.Format("Category={0}; Message={1}; AppType={2}; OfficeVersion={3}; StackTrace={4}", category, message, appType, OfficeVersion, stackTrace);
        }

        /// <summary>
        /// Builds the record of the use of a functionality.
        /// </summary>
        /// <param name="functionality">functionality</param>
        /// <param name="category">category of the use</param>
        /// <param name="appType">Office application</param>
        /// <param name="additionalData">additional data, or null</param>
        /// <returns>record</returns>
        public static string PrepareInstrumentationData(string functionality, string category, string appType, string additionalData)
        {
            return string.Format("Functionality={0}; Category={1}; AppType={2}; OfficeVersion={3}; Data={4}", functionality, category, appType, OfficeVersion, additionalData);
        }
    }

    /// <summary>
    /// The functionalities recorded by instrumentation.
    /// </summary>
    public enum InstrumentationFunctionality
    {
        Right_Pane_Background_Citation_Analysis,
        Right_Pane_Get_Document_Citation_Analysis
    }

    /// <summary>
    /// The categories of the uses recorded by instrumentation.
    /// </summary>
    public enum InstrumentationCategory
    {
        Citation_US_Court_Decision,
        Citation_Not_US_Court_Decision,
        Citation_Legislation,
        Citation_Legislation_Title,
        Citation_Cited_Legislation,
        Citation_Cited_Case_Name,
        Citation_Cited_Case,
        Entity_Law_Firm,
        Entity_Company,
        Entity_Attorney,
        Entity_Judge,
        Entity_Organization,
        Entity_Term_of_Art,
        Entity_Person
    }
}
