namespace Nokia.Antares.FiRe
{
    using System;
    using System.Net;
    using Nokia.FiRe.Repository;

    /// <summary>
    /// Contains the documentation for the namespace.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceDoc"/> class.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }

    /// <summary>
    /// The FiRe support module class.
    /// </summary>
    public class FiReSupportModule : SupportModule, IDisposable
    {
        /// <summary>
        /// The event pipe for publishing Antares Events
        /// </summary>
        private readonly EventPipe antaresEvents;

        /// <summary>
        /// Initializes a new instance of the <see cref="FiReSupportModule"/> class.
        /// </summary>
        /// <param name="events">The event pipe for publishing Antares Events</param>
        /// <param name="webProxy">Web proxy object</param>
        public FiReSupportModule(EventPipe events, IWebProxy webProxy)
        {
            this.antaresEvents = events;
            // Registering these instances lets the [Dependency] fields of FiRe commands receive
            // them.
            this.AddDependency(typeof(EventPipe), this.antaresEvents);
            // There is one instance per module, shared by all commands, so changes from one
            // command are visible to the next.
            var serverAccessProperties = new ServerAccessProperties();

            // This is the starting proxy; SetProxyCommand can replace or clear it later.
            serverAccessProperties.Proxy = webProxy;
            this.AddDependency(typeof(ServerAccessProperties), serverAccessProperties);
        }

        /// <summary>
        /// Verifies the contract by verifying the input parameter of the commands.
        /// </summary>
        /// <param name="contractAttribute">Contract attribute.</param>
        /// <returns>True if the input parameter is FiReContractAttribute.</returns>
        public override bool VerifyContract(ContractAttribute contractAttribute)
        {
            // Only commands marked [FiReContract] are accepted by this module.
            return contractAttribute is FiReContractAttribute;
        }

        /// <summary>
        /// Implementation for <see cref="IDisposable.Dispose" />. Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The FiRe contract class.
    /// </summary>
    public class FiReContractAttribute : ContractAttribute
    {
    }
}
