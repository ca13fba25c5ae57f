namespace Telbeno.Lmo.Services
{
    using Telbeno.Lmo.Common;

    /// <summary>
    /// The preferences of the user.
    /// </summary>
    public class Preferences
    {
        /// <summary>
        /// Gets the preferences of the user.
        /// </summary>
        public static Preferences Current { get; } = new Preferences();

        /// <summary>
        /// Gets the default jurisdiction, from the DefaultJurisdiction setting.
        /// </summary>
        public Jurisdiction DefaultJurisdiction
        {
            get { return new Jurisdiction { JurisdictionId = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("DefaultJurisdiction") }; }
        }
    }

    /// <summary>
    /// A jurisdiction of the research service.
    /// </summary>
    public class Jurisdiction
    {
        /// <summary>
        /// Gets or sets the id of the jurisdiction.
        /// </summary>
        public string JurisdictionId { get; set; }
    }
}
