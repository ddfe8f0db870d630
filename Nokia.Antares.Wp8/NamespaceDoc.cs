/*
 * Declares an empty internal class in the root namespace.
 */
namespace Nokia.Antares.Wp8
{
    class NamespaceDoc
    {
    }
}
