/*
 * Lists the ways a connection channel can authenticate, including none.
 */
namespace Nokia.Antares.FiRe.Connection
{
    public enum ChannelAuthenticationMethod
    {
        None,
        WebSso,
        Nol,
    }
}
