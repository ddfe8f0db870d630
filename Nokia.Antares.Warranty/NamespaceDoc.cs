/*
 * Empty internal class with no members or attributes.
 */
using Nokia.Antares.Warranty;

namespace Nokia.Antares.Warranty
{
    class NamespaceDoc
    {
    }
}
