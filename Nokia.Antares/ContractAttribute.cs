using System;

namespace Nokia.Antares
{
    /// <summary>
    /// Base of the contract attributes. An action marked with a contract can be executed only
    /// when a loaded support module accepts that contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public abstract class ContractAttribute : Attribute
    {
    }
}
