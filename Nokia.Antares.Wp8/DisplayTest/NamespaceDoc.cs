/*
 * Declares an empty internal class in the display test namespace.
 */
namespace Nokia.Antares.Wp8.DisplayTest
{
    class NamespaceDoc
    {
    }
}
