/*
 * Declares an empty internal class in the light test namespace.
 */
namespace Nokia.Antares.Wp8.LightTest
{
    class NamespaceDoc
    {
    }
}
