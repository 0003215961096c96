using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AsureID.Tests")]
