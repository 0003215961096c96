using System.Runtime.CompilerServices;

// The tests reach the applet loader's type lookup (RibbonAppletHelper.GetAppletTypeFromAssembly).
[assembly: InternalsVisibleTo("AsureID.Tests")]
// The main program (001) reads core internals (Global.MaxRecords, Common.Settings, Core resources).
[assembly: InternalsVisibleTo("AsureID")]
