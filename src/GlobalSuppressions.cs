using System.Diagnostics.CodeAnalysis;

[assembly: SuppressMessage("required to suppress", "SA1300")]
[assembly: SuppressMessage("required to suppress", "SA1307")]
[assembly: SuppressMessage("required to suppress", "SA1310")]
[assembly: SuppressMessage("required to suppress", "SA1400")]
[assembly: SuppressMessage("0", "SA1600")]
