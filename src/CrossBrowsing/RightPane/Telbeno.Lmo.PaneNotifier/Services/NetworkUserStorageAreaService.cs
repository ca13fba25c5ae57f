namespace Telbeno.Lmo.Services
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Telbeno.Lmo.Common;
    using Telbeno.Lmo.Logger;

    /// <summary>
    /// The user storage area: one XML file of the documents and their research events, in the user storage folder of the settings.
    /// </summary>
    public class NetworkUserStorageAreaService
    {
        /// <summary>
        /// Guards the storage file.
        /// </summary>
        private static readonly object FileLock = new object();

        /// <summary>
        /// Gets the user storage area of the add-in.
        /// </summary>
        public static NetworkUserStorageAreaService Current { get; } = new NetworkUserStorageAreaService();

        /// <summary>
        /// Adds a document, or renames it when it is stored.
        /// </summary>
        /// <param name="documentId">id of the document</param>
        /// <param name="name">name of the document</param>
        /// <param name="appType">Office application of the document</param>
        public void AddUpdateDocument(Guid documentId, string name, OfficeAppType appType)
        {
            this.Use(storage =>
            {
                XElement documents = storage.Root.Element("Documents");
                XElement document = documents.Elements("Document").FirstOrDefault(d => (Guid)d.Attribute("Id") == documentId);
                if (document == null)
                {
                    document = new XElement("Document", new XAttribute("Id", documentId));
                    documents.Add(document);
                }

                document.SetAttributeValue("Name", name);
                document.SetAttributeValue("AppType", appType);
            });
        }

        /// <summary>
        /// Gets the id of the Init event of a document.
        /// </summary>
        /// <param name="documentId">id of the document</param>
        /// <returns>id of the event, or an empty string when there is none</returns>
        public string GetInitEvent(Guid documentId)
        {
            string initEvent = string.Empty;
            this.Use(storage =>
            {
                XElement found = storage.Root.Element("Events").Elements("Event")
                    .FirstOrDefault(e => (Guid)e.Attribute("DocumentId") == documentId && (string)e.Attribute("Action") == LmoAction.Init.ToString());
                if (found != null)
                {
                    initEvent = (string)found.Attribute("Id");
                }
            }, false);
            return initEvent;
        }

        /// <summary>
        /// Stores a research event.
        /// </summary>
        /// <param name="id">id of the event</param>
        /// <param name="parentId">id of the parent event</param>
        /// <param name="arguments">arguments of the event</param>
        public void AddEvent(Guid id, Guid parentId, LmoEventArguments arguments)
        {
            this.Use(storage => storage.Root.Element("Events").Add(new XElement(
                "Event",
                new XAttribute("Id", id),
                new XAttribute("ParentId", parentId),
                new XAttribute("Action", arguments.Action),
                new XAttribute("DocumentId", arguments.DocumentId),
                new XAttribute("Text", arguments.Text ?? string.Empty),
                new XAttribute("Link", arguments.Link ?? string.Empty),
                new XAttribute("ExcelOpened", arguments.ExcelOpened ?? string.Empty))));
        }

        /// <summary>
        /// Loads the storage file (a new one when it is missing), lets an action read or change it, and saves it when the action changes it.
        /// </summary>
        /// <param name="action">action on the storage</param>
        /// <param name="save">whether the action changes the storage</param>
        private void Use(Action<XDocument> action, bool save = true)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("UserStorageFolder"));
            string path = Path.Combine(folder, "UserStorage.xml");
            lock (FileLock)
            {
                Directory.CreateDirectory(folder);
                XDocument storage = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("UserStorage", new XElement("Documents"), new XElement("Events")));
                action(storage);
                if (save)
                {
                    storage.Save(path);
                }
            }
        }
    }
}
