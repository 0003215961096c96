using System.Runtime.CompilerServices;

// The tests reach the applet loader's type lookup (RibbonAppletHelper.GetAppletTypeFromAssembly).
[assembly: InternalsVisibleTo("AsureID.Tests")]
