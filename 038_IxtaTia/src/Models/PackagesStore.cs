/*
 * Loads the bundle description from BootstrapperApplicationData.xml beside the running assembly
 * into a bundle, a prerequisite list, a package dictionary and per-package features, then keeps
 * them current from engine events. Detection reports each package as begin, zero or more feature
 * events, then complete, and the store tracks the package in progress in one field between them.
 * UpdatePackageRequestedState turns the model's scheduled action into a requested state for every
 * package, and the plan handler returns that state to the engine, so states should be resolved
 * before planning starts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace IxtaTia.Models
{
    /// <summary>
    /// One bundle package with its features; State comes from detection and RequestState from
    /// resolution in PackagesStore.
    /// </summary>
    public class InstallPackage
    {
        private readonly XmlPackage _xmlPackage;

        private List<Feature> _features = new List<Feature>(); 

        /// <summary>
        /// Defaults to true and is overwritten when the package is created from XML.
        /// </summary>
        public bool EvaluatedInstallCondition { get; set; } = true;

        public InstallPackage(XmlPackage xmlPackage)
        {
            _xmlPackage = xmlPackage;
        }

        public string Name => _xmlPackage.DisplayName;
        public string PackageId => _xmlPackage.Package;
        public bool IsPrerequisite { get; set; }
        public bool IsMsi => _xmlPackage.PackageType.Equals("MSI", StringComparison.InvariantCultureIgnoreCase);
        public PackageState State { get; set; }
        public RequestState RequestState { get; set; }

        /// <summary>
        /// Returns false and leaves the list unchanged when the same Feature object is already
        /// present.
        /// </summary>
        public bool AddFeature(Feature feature)
        {
            if (_features.Contains(feature))
                return false;

            _features.Add(feature);
            return true;
        }

        /// <summary>
        /// Returns the first feature whose id matches exactly, or null when none does.
        /// </summary>
        public Feature GetFeature(string featureId)
        {
            return _features.Find(x => x.FeatureId == featureId);
        }

        public IEnumerable<Feature> GetFeatures()
        {
            return _features;
        }

        /// <summary>
        /// A package id beginning with "REQUIRED" (case-sensitive) is always required; otherwise a
        /// package is required when it may not be absent.
        /// </summary>
        public bool IsRequired()
        {
            if (this.PackageId.StartsWith("REQUIRED"))
                return true;

            return !AllowAbsent();
        }

        /// <summary>
        /// Non-MSI packages may always be absent. An MSI package may be absent only if it has at
        /// least one feature and every feature allows absence, so an MSI with no features counts as
        /// required. Example: features with AllowAbsent true and false give false.
        /// </summary>
        public bool AllowAbsent()
        {
            if (IsMsi)
            {
                bool allowAbsent = false;

                if (_features.Count > 0)
                    allowAbsent = _features.Find(x => !x.AllowAbsent) == null;

                return allowAbsent;
            }
            return true;
        }
    }

    public class PackagesStore
    {
        private readonly BootstrapperModel _bootstrapperModel;

        /// <summary>
        /// The package between DetectPackageBegin and DetectPackageComplete; set back to null when
        /// its complete event matches.
        /// </summary>
        private InstallPackage _currentPackage;

        private List<Prerequisite> _prerequisites = new List<Prerequisite>();

        /// <summary>
        /// Keyed by the Package attribute of each WixPackageProperties entry; a repeated id makes
        /// Dictionary.Add throw during loading.
        /// </summary>
        private Dictionary<string, InstallPackage> _packages = new Dictionary<string, InstallPackage>();

        /// <summary>
        /// Subscribes to the engine events, then loads the XML synchronously inside the
        /// constructor, so a missing or invalid data file throws out of construction.
        /// </summary>
        public PackagesStore(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;

            _bootstrapperModel.Bootstrapper.DetectPackageBegin      += DetectPackageBegin;
            _bootstrapperModel.Bootstrapper.DetectMsiFeature        += DetectMsiFeature;
            _bootstrapperModel.Bootstrapper.DetectPackageComplete   += DetectPackageComplete;
            _bootstrapperModel.Bootstrapper.PlanPackageBegin        += PlanPackageBegin;

            LoadXMLData();
        }

        public Bundle Bundle { get; private set; }

        /// <summary>
        /// Returns the store's own dictionary, not a copy, so callers see and can change its
        /// contents.
        /// </summary>
        public IDictionary<string, InstallPackage> Packages()
        {
            return _packages;
        }

        /// <summary>
        /// Recomputes RequestState of every loaded package from the model's current
        /// ScheduledAction; call it again after the scheduled action changes.
        /// </summary>
        public void UpdatePackageRequestedState()
        {
            foreach (var item in _packages)
            {
                InstallPackage package = item.Value;

                ResolveRequestedState(package);
            }
        }

        /// <summary>
        /// Hands the engine the resolved RequestState for each planned package, except that a
        /// prerequisite resolved to Repair is logged and downgraded to None, so prerequisites are
        /// never repaired. An unknown package id throws from the dictionary lookup.
        /// </summary>
        private void PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            InstallPackage package = GetPackage(e.PackageId);

            if (package.RequestState == RequestState.Repair && package.IsPrerequisite)
            {
                _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Standard,
                    string.Format("Prerequisite will not be repaired - {0}", package.Name));
                e.State = RequestState.None;
            }
            else
                e.State = package.RequestState;
        }

        private void LoadXMLData()
        {
            // The data file must sit in the same folder as the running assembly.
            string dataXML = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "BootstrapperApplicationData.xml");

            _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "XML data file - " + dataXML);

            XElement xmlData = XElement.Load(dataXML);

            // Order matters: prerequisites load before packages so CreatePackage can mark
            // prerequisite packages, and packages load before features so each feature finds its
            // owning package.
            LoadXmlBundle(xmlData);
            LoadXmlPrerequisites(xmlData);
            LoadXmlPackages(xmlData);
            LoadXmlFutures(xmlData);
        }

        private void LoadXmlBundle(XElement xmlData)
        {
            XNamespace wixns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

            var entries = xmlData.Descendants(wixns + "WixBundleProperties");
            if (entries?.Count() > 0)
            {
                foreach (var entry in entries)
                {
                    // Only the first entry is kept: a second one logs an error and ends the loop,
                    // leaving the first Bundle in place; with no entry at all, Bundle stays null.
                    if (this.Bundle != null)
                    {
                        _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Error, "More than one bundle properties detected in XML file.");
                        return;
                    }

                    // Each element is turned back into text and deserialized alone, so the XmlRoot
                    // on the target class must match the element's name and namespace.
                    using (TextReader reader = new StringReader(entry.ToString()))
                    {
                        var deserializer    = new XmlSerializer(typeof(XmlBundle));
                        XmlBundle xmlBundle = (XmlBundle)deserializer.Deserialize(reader);

                        this.Bundle = new Bundle(xmlBundle);
                    }
                }
            }
        }

        private void LoadXmlPrerequisites(XElement xmlData)
        {
            XNamespace wixns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

            var entries = xmlData.Descendants(wixns + "WixMbaPrereqInformation");
            if (entries?.Count() > 0)
            {
                foreach (var entry in entries)
                {
                    using (TextReader reader = new StringReader(entry.ToString()))
                    {
                        var deserializer            = new XmlSerializer(typeof(XmlPrerequisite));
                        XmlPrerequisite xmlPackage  = (XmlPrerequisite)deserializer.Deserialize(reader);

                        // Prerequisites are only collected here; packages look them up by id when
                        // they are created.
                        CreatePrerequisite(xmlPackage);
                    }
                }
            }
        }

        private void LoadXmlPackages(XElement xmlData)
        {
            XNamespace wixns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

            var entries = xmlData.Descendants(wixns + "WixPackageProperties");
            if (entries?.Count() > 0)
            {
                foreach (var entry in entries)
                {
                    using (TextReader reader = new StringReader(entry.ToString()))
                    {
                        var deserializer            = new XmlSerializer(typeof(XmlPackage));
                        XmlPackage xmlPackage       = (XmlPackage)deserializer.Deserialize(reader);

                        CreatePackage(xmlPackage);
                    }
                }
            }
        }

        private void LoadXmlFutures(XElement xmlData)
        {
            XNamespace wixns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

            // Each feature entry is attached to the package named by its Package attribute; a
            // feature naming an unknown package throws KeyNotFoundException and stops loading.
            var entries = xmlData.Descendants(wixns + "WixPackageFeatureInfo");
            if (entries?.Count() > 0)
            {
                foreach (var entry in entries)
                {
                    using (TextReader reader = new StringReader(entry.ToString()))
                    {
                        var deserializer            = new XmlSerializer(typeof(XmlFeature));
                        XmlFeature xmlFeature       = (XmlFeature)deserializer.Deserialize(reader);

                        // When AddFeature returns false, the feature is logged as duplicated and
                        // skipped instead of failing the load.
                        if (!GetPackage(xmlFeature.Package).AddFeature(new Feature(xmlFeature)))
                            _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Error, 
                                string.Format("Duplicated feature '{0}' will be skipped!", xmlFeature.Feature));
                    }
                }
            }
        }

        private void DetectPackageBegin(object sender, DetectPackageBeginEventArgs e)
        {
            _currentPackage = GetPackage(e.PackageId);
        }

        /// <summary>
        /// Records the detected state on the matching feature of the current package. A package id
        /// different from the one begun, or a feature id absent from the XML data, is logged and
        /// answered with Result.Error to the engine.
        /// </summary>
        private void DetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
        {
            if (!_currentPackage.PackageId.Equals(e.PackageId))
            {
                _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Error,
                    string.Format("Package begin and the future package mismatch for '{0}'! Expected: '{1}'", e.PackageId, _currentPackage.PackageId));
                e.Result = Result.Error;
                return;
            }

            Feature feature = _currentPackage.GetFeature(e.FeatureId);
            if (feature != null)
                feature.State = e.State;
            else
            {
                _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Error,
                    string.Format("Feature '{0}' in package '{1}' has missing data!", e.FeatureId, e.PackageId));
                e.Result = Result.Error;
            }
        }

        /// <summary>
        /// Stores the detected package state and clears the current package. On an id mismatch it
        /// only logs and returns, keeping the current package and leaving the reported package's
        /// state unchanged.
        /// </summary>
        private void DetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            if (!_currentPackage.PackageId.Equals(e.PackageId))
            {
                _bootstrapperModel.Bootstrapper.Engine.Log(LogLevel.Error,
                    string.Format("Package begin and package complete mismatch for '{0}'! Expected: '{1}'", e.PackageId, _currentPackage.PackageId));
                return;
            }

            _currentPackage.State = e.State;
            _currentPackage = null;
        }

        private Prerequisite CreatePrerequisite(XmlPrerequisite prerequisiteXml)
        {
            var prerequisite = new Prerequisite(prerequisiteXml);
            _prerequisites.Add(prerequisite);
            return prerequisite;
        }

        private InstallPackage CreatePackage(XmlPackage packageXml)
        {
            InstallPackage package = new InstallPackage(packageXml);

            // MarkIfPrerequisite relies on all prerequisites already being loaded.
            MarkIfPrerequisite(package);
            EvaluateInstallCondition(package, packageXml);

            // Keyed by the XML Package attribute, which also backs InstallPackage.PackageId.
            _packages.Add(packageXml.Package, package);

            return package;
        }

        /// <summary>
        /// A package is a prerequisite when any loaded prerequisite has exactly the same package
        /// id.
        /// </summary>
        private void MarkIfPrerequisite(InstallPackage package)
        {
            package.IsPrerequisite = _prerequisites.Find(x => x.PackageId == package.PackageId) != null;
        }

        /// <summary>
        /// An empty or missing InstallCondition counts as true; otherwise the engine evaluates the
        /// condition once, at load time, and the result is kept for every later resolution.
        /// </summary>
        private void EvaluateInstallCondition(InstallPackage package, XmlPackage packageXml)
        {
            package.EvaluatedInstallCondition = string.IsNullOrEmpty(packageXml.InstallCondition)
                ? true
                : _bootstrapperModel.Bootstrapper.Engine.EvaluateCondition(packageXml.InstallCondition);
        }

        /// <summary>
        /// Indexer lookup, so an unknown id throws KeyNotFoundException instead of returning null.
        /// </summary>
        private InstallPackage GetPackage(string packageId)
        {
            return _packages[packageId];
        }

        /// <summary>
        /// When the install condition held, Install and both update-replace actions request
        /// Present, Uninstall Absent, Cache Cache, Repair Repair, Modify keeps what is there, and
        /// Unknown or any other action None. A package whose condition was false is always
        /// requested Absent. Example: a package with a false condition during Repair gets Absent,
        /// not Repair.
        /// </summary>
        private void ResolveRequestedState(InstallPackage package)
        {
            RequestState reqState = RequestState.Absent;

            if (package.EvaluatedInstallCondition)
            {
                switch (_bootstrapperModel.ScheduledAction)
                {
                    case LaunchAction.Install:
                    case LaunchAction.UpdateReplace:
                    case LaunchAction.UpdateReplaceEmbedded:
                        reqState = RequestState.Present;
                        break;
                    case LaunchAction.Uninstall:
                        reqState = RequestState.Absent;
                        break;
                    case LaunchAction.Cache:
                        reqState = RequestState.Cache;
                        break;
                    case LaunchAction.Modify:
                        reqState = ResolveRequestedStateForModify(package);
                        break;
                    case LaunchAction.Repair:
                        reqState = RequestState.Repair;
                        break;
                    case LaunchAction.Unknown:
                    default:
                        reqState = RequestState.None;
                        break;
                }
            }
            else
                reqState = RequestState.Absent;

           package.RequestState = reqState;
        }

        /// <summary>
        /// Modify keeps the detected state: Present stays Present, Cached becomes Cache, and
        /// Unknown, Superseded or any other state, Absent included, is requested Absent.
        /// </summary>
        private RequestState ResolveRequestedStateForModify(InstallPackage package)
        {
            switch (package.State)
            {
                case PackageState.Present:
                    return RequestState.Present;
                case PackageState.Cached:
                    return RequestState.Cache;
                case PackageState.Unknown:
                case PackageState.Superseded:
                default:
                    return RequestState.Absent;
            }
        }

        /// <summary>
        /// Public counterpart of GetPackage; it also throws for an unknown id.
        /// </summary>
        public InstallPackage GetPackageById(string id)
        {
            return _packages[id];
        }
    }

    /// <summary>
    /// All values are raw strings; only Package, DisplayName, PackageType and InstallCondition are
    /// read by the code here.
    /// </summary>
    [Serializable(), XmlRoot(ElementName = "WixPackageProperties", Namespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData")]
    public class XmlPackage
    {
        [XmlAttribute("Package")]
        public string Package { get; set; }

        [XmlAttribute("Vital")]
        public string Vital { get; set; }

        [XmlAttribute("DisplayName")]
        public string DisplayName { get; set; }

        [XmlAttribute("DownloadSize")]
        public string DownloadSize { get; set; }

        [XmlAttribute("PackageSize")]
        public string PackageSize { get; set; }

        [XmlAttribute("InstalledSize")]
        public string InstalledSize { get; set; }

        [XmlAttribute("PackageType")]
        public string PackageType { get; set; }

        [XmlAttribute("Permanent")]
        public string Permanent { get; set; }

        [XmlAttribute("LogPathVariable")]
        public string LogPathVariable { get; set; }

        [XmlAttribute("RollbackLogPathVariable")]
        public string RollbackLogPathVariable { get; set; }
        
        [XmlAttribute("Compressed")]
        public string Compressed { get; set; }
        
        [XmlAttribute("DisplayInternalUI")]
        public string DisplayInternalUI { get; set; }
        
        [XmlAttribute("ProductCode")]
        public string ProductCode { get; set; }
        
        [XmlAttribute("UpgradeCode")]
        public string UpgradeCode { get; set; }
        
        [XmlAttribute("Version")]
        public string Version { get; set; }
        
        [XmlAttribute("InstallCondition")]
        public string InstallCondition { get; set; }
        
        [XmlAttribute("Cache")]
        public string Cache { get; set; }
    }

    /// <summary>
    /// Only PackageId is used here, to mark packages as prerequisites.
    /// </summary>
    [Serializable(), XmlRoot(ElementName = "WixMbaPrereqInformation", Namespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData")]
    public class XmlPrerequisite
    {
        [XmlAttribute("PackageId")]
        public string PackageId { get; set; }

        [XmlAttribute("LicenseUrl")]
        public string LicenseUrl { get; set; }
    }
}
