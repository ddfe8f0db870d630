/*
 * Contract for password checks, heartbeats, and password changes or resets against a supply chain
 * service; each remote call returns an NcomStatusCode plus the service's message text.
 */
namespace Nokia.Antares.FiRe.Connection.SupplyChain
{
    interface ISupplyChainApi
    {
        string WrongPasswordMessage { get; }

        bool VerifyPassword(string password);

        NcomStatusCode SendHeartBeat(string userName, string password, out string supplyChainStatusMessage);

        NcomStatusCode SetPassword(string userName, string oldPassword, string newPassword, out string supplyChainStatusMessage);

        NcomStatusCode ResetPassword(string userName, out string supplyChainStatusMessage);
    }
}
