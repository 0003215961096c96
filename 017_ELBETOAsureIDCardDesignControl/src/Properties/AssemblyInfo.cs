using System.Runtime.CompilerServices;

// The card design applet (041) drives the design control through its internal members; the
// tests do the same.
[assembly: InternalsVisibleTo("AsureID.CardDesign")]
[assembly: InternalsVisibleTo("AsureID.Tests")]
