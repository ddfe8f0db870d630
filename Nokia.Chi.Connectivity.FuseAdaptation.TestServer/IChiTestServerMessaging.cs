/*
 * Setup and teardown contract plus test server start and stop, without messaging.
 */
namespace Nokia.Chi.Connectivity.FuseAdaptation.TestServer {
    public interface IChiTestServerMessaging : IInitializable, IReleasable {
        void InitializeTsServer();

        void ReleaseTsServer();
    }
}
