/*
 * Declares an empty internal class in the current measurement namespace.
 */
namespace Nokia.Antares.Wp8.CurrentMeasurement
{
    class NamespaceDoc
    {
    }
}
