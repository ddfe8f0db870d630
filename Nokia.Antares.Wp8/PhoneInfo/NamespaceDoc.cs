namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// This is just a NamespaceDoc stub.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
