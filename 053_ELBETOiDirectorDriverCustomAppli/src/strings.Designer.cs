namespace ELBETO.iDirector.Driver.CustomApplication
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strings
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELBETO.iDirector.Driver.CustomApplication.strings", typeof(strings).Assembly);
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
            set
            {
                resourceCulture = value;
            }
        }

        internal static string DescPattern
        {
            get
            {
                return ResourceManager.GetString("DescPattern", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to This is basic custom driver and is the superclass of other custom drivers..
        /// </summary>
        internal static string DriverDesc
        {
            get
            {
                return ResourceManager.GetString("DriverDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Basic Test.
        /// </summary>
        internal static string DriverName
        {
            get
            {
                return ResourceManager.GetString("DriverName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Basic Test.
        /// </summary>
        internal static string NamePattern
        {
            get
            {
                return ResourceManager.GetString("NamePattern", resourceCulture);
            }
        }
    }
}
