/*
 * Connection contract that adds separate start and stop of the test server.
 */
using Nokia.Chi;


namespace Nokia.Chi.Connectivity.FuseAdaptation.TestServer
{
    public interface IChiFuseTestServerConnection : IInitializable, IReleasable
    {
        void InitializeTestServer();
        void ReleaseTestServer();
    }
}
