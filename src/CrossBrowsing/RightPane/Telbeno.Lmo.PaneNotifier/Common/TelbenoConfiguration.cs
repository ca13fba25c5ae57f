namespace Telbeno.Lmo.Common
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// The settings of the add-in, read from TelbenoConfiguration.xml beside the library.
    /// </summary>
    public class TelbenoConfiguration
    {
        /// <summary>
        /// The settings file.
        /// </summary>
        private static readonly string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelbenoConfiguration.xml");

        /// <summary>
        /// Gets the settings of the add-in.
        /// </summary>
        public static TelbenoConfiguration TelbenoConfigurationInstance { get; } = new TelbenoConfiguration();

        /// <summary>
        /// Gets a setting.
        /// </summary>
        /// <param name="key">key of the setting</param>
        /// <returns>value of the setting, empty when it is missing</returns>
        public string GetSingleValue(string key)
        {
            return ReadValue("Settings", key);
        }

        /// <summary>
        /// Gets a setting of the brand.
        /// </summary>
        /// <param name="key">key of the setting</param>
        /// <returns>value of the setting, empty when it is missing</returns>
        public string GetSingleBrandValue(string key)
        {
            return ReadValue("Brand", key);
        }

        /// <summary>
        /// Reads a setting of a section from the settings file, as the file stands now.
        /// </summary>
        /// <param name="section">section of the setting</param>
        /// <param name="key">key of the setting</param>
        /// <returns>value of the setting, empty when it is missing</returns>
        private static string ReadValue(string section, string key)
        {
            XElement setting = XDocument.Load(SettingsPath).Root.Elements(section).Elements("Setting")
                .FirstOrDefault(s => (string)s.Attribute("Key") == key);
            return setting == null ? string.Empty : (string)setting.Attribute("Value");
        }
    }
}
