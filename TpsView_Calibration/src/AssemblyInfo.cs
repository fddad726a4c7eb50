using System.Runtime.CompilerServices;

// The SelbeVia view (TpsView_SelbeVia.dll) is built on this library's support classes.
[assembly: InternalsVisibleTo("TpsView_SelbeVia")]
[assembly: InternalsVisibleTo("Tests")]
