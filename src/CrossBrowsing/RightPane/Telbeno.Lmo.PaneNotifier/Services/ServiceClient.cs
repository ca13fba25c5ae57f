namespace Telbeno.Lmo.Services
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Web;
    using System.Windows.Threading;
    using System.Xml.Linq;

    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.ExceptionHandler;

    /// <summary>
    /// The client of the research web service at the ServiceAddress setting.
    /// </summary>
    public class ServiceClient
    {
        /// <summary>
        /// Gets the client of the add-in.
        /// </summary>
        public static ServiceClient Current { get; } = new ServiceClient();

        /// <summary>
        /// Gets the configuration of the right pane's pages, from PaneConfiguration.xml beside the library.
        /// </summary>
        public XDocument ConfigurationDocument { get; } = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PaneConfiguration.xml"));

        /// <summary>
        /// Sends the text of a document to the service, which finds its citations.
        /// </summary>
        /// <param name="document">text of the document</param>
        /// <param name="appId">id of the application</param>
        /// <param name="jurisdictionId">id of the jurisdiction</param>
        /// <param name="operationFrom">operation that asks (Background, shep, Citation)</param>
        /// <param name="dispatcher">dispatcher of the right pane</param>
        /// <param name="worker">worker told of the progress, or null</param>
        /// <param name="dtCitesList">citations already known, or null</param>
        /// <returns>number of citations found</returns>
        public static string GetCitationService(string document, string appId, string jurisdictionId, string operationFrom, Dispatcher dispatcher, BackgroundWorker worker, string dtCitesList)
        {
            NameValueCollection values = new NameValueCollection
            {
                { "document", document },
                { "appId", appId },
                { "jurisdiction", jurisdictionId },
                { "operation", operationFrom },
                { "citesList", dtCitesList ?? string.Empty }
            };
            string result = Call(client => Encoding.UTF8.GetString(client.UploadValues(Address("citations"), values)));
            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(100, result);
            }

            return result;
        }

        /// <summary>
        /// Runs the reload query of a gadget.
        /// </summary>
        /// <param name="queryString">query, relative to the service address</param>
        /// <returns>data of the gadget's page</returns>
        public XDocument RunQuery(string queryString)
        {
            return XDocument.Parse(Call(client => client.DownloadString(Address(queryString))));
        }

        /// <summary>
        /// Gets an image of the service.
        /// </summary>
        /// <param name="imageName">name of the image</param>
        /// <returns>the image's bytes in Base64</returns>
        public string GetStringEncodedImage(string imageName)
        {
            return Convert.ToBase64String(Call(client => client.DownloadData(Address("image?name=" + HttpUtility.UrlEncode(imageName)))));
        }

        /// <summary>
        /// Gets the data of a page for a search text.
        /// </summary>
        /// <param name="searchText">search text</param>
        /// <param name="jurisdictionId">id of the jurisdiction</param>
        /// <param name="appId">id of the application</param>
        /// <param name="pageId">id of the page</param>
        /// <param name="additionalParameters">additional parameters, or null</param>
        /// <returns>the Data of the page, or null when the service has none</returns>
        public XDocument GetContextBasedData(string searchText, string jurisdictionId, string appId, string pageId, string additionalParameters)
        {
            string query = string.Format(
                "data?text={0}&jurisdiction={1}&appId={2}&page={3}&parameters={4}",
                HttpUtility.UrlEncode(searchText),
                HttpUtility.UrlEncode(jurisdictionId),
                HttpUtility.UrlEncode(appId),
                HttpUtility.UrlEncode(pageId),
                HttpUtility.UrlEncode(additionalParameters ?? string.Empty));
            XDocument response = this.RunQuery(query);
            return response.Descendants("Data").Any() ? response : null;
        }

        /// <summary>
        /// Makes the address of a request.
        /// </summary>
        /// <param name="relative">request, relative to the service address</param>
        /// <returns>address</returns>
        private static Uri Address(string relative)
        {
            return new Uri(new Uri(TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("ServiceAddress")), relative);
        }

        /// <summary>
        /// Calls the service, telling a service that answers with an error from one that can't be reached.
        /// </summary>
        /// <typeparam name="T">type of the answer</typeparam>
        /// <param name="request">request</param>
        /// <returns>answer</returns>
        private static T Call<T>(Func<WebClient, T> request)
        {
            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return request(client);
                }
            }
            catch (WebException exception)
            {
                if (exception.Response != null)
                {
                    throw new ServerException("The research service answered with an error", exception);
                }

                throw new TelbenoServiceException("The research service can't be reached", exception);
            }
        }
    }
}
