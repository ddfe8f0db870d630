/*
 * Declares an empty internal class in this namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace Nokia.Antares.Wp8.Connectivity
{
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
