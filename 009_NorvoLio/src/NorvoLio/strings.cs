/*
 * Exposes the entries of the NorvoLio.strings resources as static read-only string properties. The
 * ResourceManager property builds its manager on the first read and keeps it in a static field.
 * Every string property goes through that manager and passes the static Culture value, so all
 * lookups share one manager and one culture setting. Setting Culture changes the language of every
 * later lookup in the process. Leaving it null lets the ResourceManager use the current thread's
 * UI culture.
 */
namespace NorvoLio
{
    /// <summary>
    /// Strongly typed access to the NorvoLio.strings resources; each property looks up a string by
    /// its own name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings
    {
        /// <summary>
        /// Null until ResourceManager is first read; after that it holds the same instance for
        /// every lookup.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default. GetString treats a null culture as the current thread's UI culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// All members are static, so the class is not meant to be instantiated. This attribute
        /// only silences the analysis warning about a constructor that is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created lazily, so no resource lookup work happens until a string
                // is first needed.
                if ((resourceMan == null))
                {
                    // The base name and this assembly decide where the resources are found. A
                    // wrong base name does not fail here; it fails later, when GetString throws
                    // MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NorvoLio.strings", typeof(strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            // The field is static, so one assignment affects every property below for all callers.
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CardGone
        {
            get
            {
                // Looks the string up again on every read; nothing is cached here. GetString
                // returns null if no entry with this name exists in the chosen culture or its
                // fallbacks.
                return ResourceManager.GetString("CardGone", resourceCulture);
            }
        }

        internal static string configparamdesc
        {
            get
            {
                return ResourceManager.GetString("configparamdesc", resourceCulture);
            }
        }

        internal static string configparamname
        {
            get
            {
                return ResourceManager.GetString("configparamname", resourceCulture);
            }
        }

        internal static string configtypedesc
        {
            get
            {
                return ResourceManager.GetString("configtypedesc", resourceCulture);
            }
        }

        internal static string configtypename
        {
            get
            {
                return ResourceManager.GetString("configtypename", resourceCulture);
            }
        }

        internal static string Credential1
        {
            get
            {
                return ResourceManager.GetString("Credential1", resourceCulture);
            }
        }

        internal static string Credential2
        {
            get
            {
                return ResourceManager.GetString("Credential2", resourceCulture);
            }
        }

        internal static string CredSig
        {
            get
            {
                return ResourceManager.GetString("CredSig", resourceCulture);
            }
        }

        internal static string CredSigD
        {
            get
            {
                return ResourceManager.GetString("CredSigD", resourceCulture);
            }
        }

        internal static string Desc1
        {
            get
            {
                return ResourceManager.GetString("Desc1", resourceCulture);
            }
        }

        internal static string Desc2
        {
            get
            {
                return ResourceManager.GetString("Desc2", resourceCulture);
            }
        }

        internal static string Desc3
        {
            get
            {
                return ResourceManager.GetString("Desc3", resourceCulture);
            }
        }

        /// <summary>
        /// Each property passes a string literal that must match an entry name in the resource file
        /// exactly, including case.
        /// </summary>
        internal static string DescX_1
        {
            get
            {
                return ResourceManager.GetString("DescX_1", resourceCulture);
            }
        }

        internal static string DescX_2
        {
            get
            {
                return ResourceManager.GetString("DescX_2", resourceCulture);
            }
        }

        internal static string DescX_3
        {
            get
            {
                return ResourceManager.GetString("DescX_3", resourceCulture);
            }
        }

        internal static string DriverDesc
        {
            get
            {
                return ResourceManager.GetString("DriverDesc", resourceCulture);
            }
        }

        internal static string DriverName
        {
            get
            {
                return ResourceManager.GetString("DriverName", resourceCulture);
            }
        }

        internal static string name1
        {
            get
            {
                return ResourceManager.GetString("name1", resourceCulture);
            }
        }

        internal static string name2
        {
            get
            {
                return ResourceManager.GetString("name2", resourceCulture);
            }
        }

        internal static string name3
        {
            get
            {
                return ResourceManager.GetString("name3", resourceCulture);
            }
        }

        internal static string nameX_1
        {
            get
            {
                return ResourceManager.GetString("nameX_1", resourceCulture);
            }
        }

        internal static string nameX_2
        {
            get
            {
                return ResourceManager.GetString("nameX_2", resourceCulture);
            }
        }

        internal static string nameX_3
        {
            get
            {
                return ResourceManager.GetString("nameX_3", resourceCulture);
            }
        }

        internal static string nameX_Y_Z
        {
            get
            {
                return ResourceManager.GetString("nameX_Y_Z", resourceCulture);
            }
        }

        internal static string PreKeyStroke1
        {
            get
            {
                return ResourceManager.GetString("PreKeyStroke1", resourceCulture);
            }
        }

        /// <summary>
        /// Inside this class, the name ReaderType refers to this string property and not to the
        /// ReaderType type used by RFIDDataBuffer. Code added here that needs that type must
        /// qualify it with its namespace.
        /// </summary>
        internal static string ReaderType
        {
            get
            {
                return ResourceManager.GetString("ReaderType", resourceCulture);
            }
        }

        internal static string ReaderTypeD
        {
            get
            {
                return ResourceManager.GetString("ReaderTypeD", resourceCulture);
            }
        }
    }
}
