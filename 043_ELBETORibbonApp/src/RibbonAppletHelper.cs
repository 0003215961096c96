using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Loads applet assemblies from the application directory and
    /// creates instances of the applets they contain.
    /// </summary>
    public class RibbonAppletHelper
    {
        #region Private v. Variables
        private string m_assemblyName;
        private Assembly m_assebly;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the filename of the applet assembly.
        /// </summary>
        public string AssemblyName
        {
            get
            {
                return this.m_assemblyName;
            }
            set
            {
                this.m_assemblyName = value;
            }
        }

        /// <summary>
        /// Gets or sets a reference to the currently loaded applet assembly.
        /// </summary>
        public Assembly AppletAssembly
        {
            get
            {
                return m_assebly;
            }
            set
            {
                m_assebly = value;
            }
        }

        /// <summary>
        /// Gets the applet file path name
        /// </summary>
        private string AssemblyFilePath
        {
            get
            {
                // AssemblyName is a file name relative to the application directory, e.g.
                // "Sales.dll" becomes StartupPath\Sales.dll.
                return Application.StartupPath + "\\" + AssemblyName;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new RibbonAppletHelper.
        /// </summary>
        /// <param name="assemblyName">The name of the applet assembly to load.</param>
        public RibbonAppletHelper(string assemblyName)
        {
            this.m_assemblyName = assemblyName;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reflection-only assemblies can be inspected but not instantiated, so CreateApplet loads
        /// with false. Only missing and non-.NET files become AppletLoadException; other load
        /// failures pass through unchanged.
        /// </summary>
        private Assembly Load(bool reflectionOnlyContext)
        {
            // load assembly
            try
            {
                if (reflectionOnlyContext)
                {
                    return Assembly.ReflectionOnlyLoadFrom(AssemblyFilePath);
                }
                else
                {
                    return Assembly.LoadFrom(AssemblyFilePath);
                }
            }
            catch (BadImageFormatException)
            {
                string filename = Path.GetFileName(AssemblyFilePath);
                throw new AppletLoadException(string.Format("The applet file '{0}' is not a .NET assembly.", filename));
            }
            catch (FileNotFoundException)
            {
                string filename = Path.GetFileName(AssemblyFilePath);
                throw new AppletLoadException(string.Format("The applet assembly '{0}' could not be found in the application directory.", filename));
            }
        }
        #endregion

        #region Public Methods
        /// <summary>Creates and returns an instance of the applet described by this object.</summary>
        /// <returns>An instance of the applet assembly.</returns>
        public IRibbonApplet CreateApplet()
        {
            // load applet
            AppletAssembly = Load(false);

            // get applet type in assembly
            Type appletType = GetAppletTypeFromAssembly();

            // create instance of applet
            try
            {
                // Needs a public parameterless constructor on the applet type. An exception thrown
                // inside that constructor comes back as TargetInvocationException.
                return (IRibbonApplet)Activator.CreateInstance(appletType);
            }
            catch (TargetInvocationException ex)
            {
                // re-throw to preserve original stack trace
                RibbonApp.RethrowReflectionException(ex);
            }
            // RethrowReflectionException always throws, so this return only satisfies the
            // compiler.
            return null;
        }
        #endregion

        #region Internal Methods
        internal Type GetAppletTypeFromAssembly()
        {
            Type[] types;
            try
            {
                types = AppletAssembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Only the first loader exception is kept as the inner exception.
                throw new AppletLoadException(string.Format("{0}: The assembly's types could not be enumerated.  Check the InnerException for the first LoaderException.", AssemblyName), ex.LoaderExceptions[0]);
            }

            // find applet implementing type in assembly
            foreach (Type type in types)
            {
                // Matches by simple interface name, so the interface's namespace and assembly are
                // not compared. Inherited interfaces count, and the first matching type in
                // GetTypes order is returned.
                if (type.GetInterface(typeof(IRibbonApplet).Name) != null)
                {
                    return type;
                }
            }

            // applet not a valid applet
            throw new AppletLoadException(string.Format("{0}: No applet found in assembly.  An applet must implement the IApplet interface.", AssemblyName));
        }
        #endregion
    }
}
