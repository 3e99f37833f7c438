using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Dormeria.PowerBI.CefGlue")]
[assembly: InternalsVisibleTo("Tests")]
