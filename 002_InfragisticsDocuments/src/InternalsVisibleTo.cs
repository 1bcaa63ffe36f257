using System.Runtime.CompilerServices;

// GenerateAssemblyInfo is off for every part, so the csproj's InternalsVisibleTo items are not
// emitted; the attributes are declared here.
[assembly: InternalsVisibleTo("005_InfragisticsDocumentsExcel")]
[assembly: InternalsVisibleTo("002_InfragisticsDocuments.Tests")]
