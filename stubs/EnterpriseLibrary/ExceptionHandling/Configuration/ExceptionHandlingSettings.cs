// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    /// <summary>
    /// The exceptionHandling configuration section: a list of policy elements.
    /// <code>
    /// &lt;section name="exceptionHandling" type="Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration.ExceptionHandlingSettings, Microsoft.Practices.EnterpriseLibrary" /&gt;
    /// &lt;exceptionHandling&gt;
    ///   &lt;policy name="Default Policy" category="Error" priority="100" eventId="100" rethrow="false"
    ///     formatterType="Dravotix.Obnotro.AMR.UserFriendlyExceptionFormatter, Dravotix.MVCFramework" /&gt;
    /// &lt;/exceptionHandling&gt;
    /// </code>
    /// </summary>
    public class ExceptionHandlingSettings : ConfigurationSection
    {
        /// <summary>
        /// The name the section must have in the configuration file.
        /// </summary>
        public const string SectionName = "exceptionHandling";

        /// <summary>
        /// The policies, by name.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public PolicyElementCollection Policies
        {
            get { return (PolicyElementCollection)base[""]; }
        }
    }

    /// <summary>
    /// The policy elements of the exceptionHandling section.
    /// </summary>
    [ConfigurationCollection(typeof(PolicyElement), AddItemName = "policy",
        CollectionType = ConfigurationElementCollectionType.BasicMap)]
    public class PolicyElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The policy of a name, or null when there is none.
        /// </summary>
        /// <param name="name">The policy name.</param>
        public new PolicyElement this[string name]
        {
            get { return (PolicyElement)BaseGet(name); }
        }

        /// <summary>
        /// Elements are listed directly, each as a "policy" element.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>
        /// The element name of a policy: "policy".
        /// </summary>
        protected override string ElementName
        {
            get { return "policy"; }
        }

        /// <summary>
        /// Creates an empty policy element.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new PolicyElement();
        }

        /// <summary>
        /// A policy's key is its name.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((PolicyElement)element).Name;
        }
    }

    /// <summary>
    /// One exception handling policy: the exception is formatted by FormatterType and logged to
    /// Category with Priority and EventId; Rethrow is what HandleException returns.
    /// </summary>
    public class PolicyElement : ConfigurationElement
    {
        /// <summary>
        /// The name callers pass to ExceptionPolicy.HandleException.
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)base["name"]; }
        }

        /// <summary>
        /// The assembly-qualified name of a TextExceptionFormatter type with a (TextWriter,
        /// Exception) constructor. TextExceptionFormatter itself when not given.
        /// </summary>
        [ConfigurationProperty("formatterType", DefaultValue = "Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.TextExceptionFormatter, Microsoft.Practices.EnterpriseLibrary")]
        public string FormatterType
        {
            get { return (string)base["formatterType"]; }
        }

        /// <summary>
        /// The logging category the formatted exception is written to.
        /// </summary>
        [ConfigurationProperty("category", IsRequired = true)]
        public string Category
        {
            get { return (string)base["category"]; }
        }

        /// <summary>
        /// The priority of the log entry. 0 when not given.
        /// </summary>
        [ConfigurationProperty("priority", DefaultValue = 0)]
        public int Priority
        {
            get { return (int)base["priority"]; }
        }

        /// <summary>
        /// The event id of the log entry. 0 when not given.
        /// </summary>
        [ConfigurationProperty("eventId", DefaultValue = 0)]
        public int EventId
        {
            get { return (int)base["eventId"]; }
        }

        /// <summary>
        /// Whether callers should rethrow the exception after handling. False when not given.
        /// </summary>
        [ConfigurationProperty("rethrow", DefaultValue = false)]
        public bool Rethrow
        {
            get { return (bool)base["rethrow"]; }
        }
    }
}
