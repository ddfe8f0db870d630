/*
 * Messaging endpoint that can also start and stop its test server.
 */
namespace Nokia.Chi.Connectivity.FuseAdaptation.TestServer {
    public interface IChiTestServerBase
      : IBaseMessaging, IInitializable, IReleasable {
        void InitializeTsServer();

        void ReleaseTsServer();
    }

}
