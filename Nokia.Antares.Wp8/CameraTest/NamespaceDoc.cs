/*
 * Declares an empty internal class in this namespace, marked CompilerGenerated.
 */
using System.Runtime.CompilerServices;

namespace Nokia.Antares.Wp8.CameraTest
{
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
