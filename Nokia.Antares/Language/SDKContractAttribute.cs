namespace Nokia.Antares.Language
{
    /// <summary>
    /// Contract of the SDK's own actions. It is accepted whichever support modules are loaded.
    /// </summary>
    public sealed class SDKContractAttribute : ContractAttribute
    {
    }
}
