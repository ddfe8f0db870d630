using System.Runtime.CompilerServices;

[assembly:InternalsVisibleTo("Antares.Wp8.SelftestTest")]
[assembly:InternalsVisibleTo("Antares.Wp8.Test")]

namespace Nokia.Antares.Wp8.AlsTest
{
    /// <summary>
    /// Internal namespace documentation
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    class NamespaceDoc
    {
    }
}
