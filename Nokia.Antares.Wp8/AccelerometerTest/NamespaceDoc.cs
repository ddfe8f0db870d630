namespace Nokia.Antares.Wp8.AccelerometerTest
{
    /// <summary>
    /// Internal namespace documentation
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    class NamespaceDoc
    {
    }
}
