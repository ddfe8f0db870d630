// Stand-in for the SOS test server's part of Nokia's R&D ISI message library (Nokia.RD.MessageAPI.SosTest), which is
// not here. The real resource id is not in the repo; the stand-in phone answers whatever resource it is sent.
namespace Nokia.RD.MessageAPI.SosTest
{
    /// <summary>
    /// The SOS test server of the phone (self tests and NTA test sequences).
    /// </summary>
    public static class SosTestResource
    {
        /// <summary>
        /// The ISI resource (PhoNet function) of the SOS test server.
        /// </summary>
        public const byte ResourceId = 0x91;
    }
}
