using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Wp8ConnectivityUnitTests")]

namespace Nokia.Antares.Wp8.VibraTest
{
    /// <summary>
    /// This is documentation for namespace. Will be used to build documentation.
    /// </summary>
    class NamespaceDoc
    {
    }
}
