/*
 * Registers the event pipe, a ProxyProperties seeded with the given proxy and a default
 * SupplyChainProperties as dependencies. It accepts only contracts of type
 * WarrantyContractAttribute or a subclass, which is the attribute marked on the warranty commands
 * and query.
 */
using System;
using System.Net;
using Nokia.Antares.Warranty.Connection;

namespace Nokia.Antares.Warranty
{
    public class WarrantySupportModule : SupportModule, IDisposable
    {
        private readonly EventPipe antaresEvents;

        public WarrantySupportModule(EventPipe events, IWebProxy webProxy)
        {
            antaresEvents = events;
            AddDependency(typeof(EventPipe), antaresEvents);
            AddDependency(typeof(ProxyProperties), new ProxyProperties { WebProxy = webProxy });
            AddDependency(typeof(SupplyChainProperties), new SupplyChainProperties());
        }

        public override bool VerifyContract(ContractAttribute contractAttribute)
        {
            return contractAttribute is WarrantyContractAttribute;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Warranty contract attribute for marking warranty functionality.
    /// </summary>
    public class WarrantyContractAttribute : ContractAttribute
    {
    }
}
