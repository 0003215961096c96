/*
 * Holds the data types read from the bundle's bootstrapper application data XML and the wrappers
 * built on them. The Xml classes mirror XML elements attribute by attribute as strings for
 * XmlSerializer. Feature wraps an XmlFeature and adds a detected state and an install choice, and
 * Prerequisite exposes a prerequisite's package id. The remaining classes are small immutable
 * carriers for related packages, scheduled action changes and uninstall entries.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace IxtaTia.Models
{
    /// <summary>
    /// An MSI feature as shown to the user; its State is filled in later by detection, and
    /// InstallRequest starts as a default choice the user can change.
    /// </summary>
    public class Feature
    {
        /// <summary>
        /// Only the Absent bit is tested in this class; any other bits in the parsed value are
        /// ignored.
        /// </summary>
        [Flags]
        private enum Attribute
        {
            None            = 0,
            AllowAdvertise  = 0x0008,
            Absent          = 0x0010,
        }

        private readonly XmlFeature _xmlFeature;

        public Feature(XmlFeature xmlFeature)
        {
            _xmlFeature = xmlFeature;

            State = FeatureState.Unknown;
            UpdateAllowAbsent();
            // State is still Unknown here, so IsInstalled is false and the initial request reduces
            // to !AllowAbsent: a feature that may not be absent starts requested, one that may be
            // absent starts unrequested.
            InstallRequest = IsInstalled || !AllowAbsent;
        }
        public string FeatureId => _xmlFeature.Feature;
        /// <summary>
        /// Title and Description fall back to the feature id when the XML leaves them null or
        /// empty.
        /// </summary>
        public string Title     => string.IsNullOrEmpty(_xmlFeature.Title) 
                                        ? _xmlFeature.Feature
                                        : _xmlFeature.Title;
        public string Description => string.IsNullOrEmpty(_xmlFeature.Description) 
                                        ? _xmlFeature.Feature
                                        : _xmlFeature.Description;
        public string Parent    => _xmlFeature.Parent;
        public FeatureState State       { get; set; }
        public bool AllowAbsent         { get; private set; }
        /// <summary>
        /// Local, Source and Advertised count as installed; Absent, Unknown and any other state do
        /// not.
        /// </summary>
        public bool IsInstalled         => State == FeatureState.Local
                                        || State == FeatureState.Source
                                        || State == FeatureState.Advertised;
        public bool InstallRequest      { get; set; }

        private void UpdateAllowAbsent()
        {
            // Attributes must be a decimal integer string, since int.Parse throws on null or
            // non-numeric text and that aborts construction. Example: "16" sets the Absent bit, so
            // AllowAbsent is false; "8" leaves it clear, so AllowAbsent is true.
            Attribute attr  = (Attribute)int.Parse(_xmlFeature.Attributes);
            AllowAbsent     = (attr & Attribute.Absent) == 0;
        }
    }

    public class Prerequisite
    {
        private readonly XmlPrerequisite _xmlPrerequisite;

        public Prerequisite(XmlPrerequisite xmlPrerequisite)
        {
            _xmlPrerequisite = xmlPrerequisite;
        }

        public string PackageId => _xmlPrerequisite.PackageId;
    }

    public class RelatedPackage
    {
        public RelatedPackage(Version version, RelatedOperation operation)
        {
            Version = version;
            Operation = operation;
        }

        public Version Version { get; }
        public RelatedOperation Operation { get; }
    }

    /// <summary>
    /// Carries the new launch action when the scheduled action changes.
    /// </summary>
    public class ScheduledActionChangedEventArgs : EventArgs
    {
        public ScheduledActionChangedEventArgs(LaunchAction state)
        {
            State = state;
        }
        public LaunchAction State { get; }
    }

    public class UninstallApplication
    {
        public UninstallApplication(string guid, string name) 
        {
            Guid = guid;
            Name = name;
        }
        public string Guid { get; }
        public string Name { get; }
    }

    /// <summary>
    /// Every attribute is kept as a raw string, so numeric or boolean values have to be parsed by
    /// the code that reads them.
    /// </summary>
    [Serializable(), XmlRoot(ElementName = "WixBundleProperties", Namespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData")]
    public class XmlBundle
    {
        [XmlAttribute("DisplayName")]
        public string DisplayName { get; set; }

        [XmlAttribute("LogPathVariable")]
        public string LogPathVariable { get; set; }
        
        [XmlAttribute("Compressed")]
        public string Compressed { get; set; }
        
        [XmlAttribute("Id")]
        public string Id { get; set; }
        
        [XmlAttribute("UpgradeCode")]
        public string UpgradeCode { get; set; }
        
        [XmlAttribute("PerMachine")]
        public string PerMachine { get; set; }
    }

    [Serializable(), XmlRoot(ElementName = "WixPackageFeatureInfo", Namespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData")]
    public class XmlFeature
    {
        [XmlAttribute("Package")]
        public string Package { get; set; }

        [XmlAttribute("Feature")]
        public string Feature { get; set; }

        [XmlAttribute("Size")]
        public string Size { get; set; }

        [XmlAttribute("Parent")]
        public string Parent { get; set; }

        [XmlAttribute("Title")]
        public string Title { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Display")]
        public string Display { get; set; }

        [XmlAttribute("Level")]
        public string Level { get; set; }

        [XmlAttribute("Directory")]
        public string Directory { get; set; }

        [XmlAttribute("Attributes")]
        public string Attributes { get; set; }
    }
}
