/*
 * Declares an empty internal class in the keypad test namespace.
 */
namespace Nokia.Antares.Wp8.KeypadTest
{
    class NamespaceDoc
    {
    }
}
