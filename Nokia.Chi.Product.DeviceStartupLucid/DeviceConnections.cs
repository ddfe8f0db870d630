using Nokia.Chi.Connectivity;

namespace Nokia.Chi.Product.DeviceStartupLucid
{
  public class DeviceConnections
  {
    /// <summary>
    /// Lower-case name, unlike the PortString properties of the other types; it starts as an empty
    /// string.
    /// </summary>
    public string portString { get; set; }

    /// <summary>
    /// ISI connection pointer
    /// </summary>
    public IChiConnection ChiIsiConnection { get; set; }

    /// <summary>
    /// JSON/NCSD connection pointer
    /// </summary>
    public IChiConnection ChiJsonConnection { get; set; }
    /// <summary>
    /// Records whether the ChiJsonConnection slot holds JSON or NCSD. It is UNKNOWN after
    /// construction, while that slot is null.
    /// </summary>
    public ConnectionIdEnum JsonConnectionType { get; set; }

    /// <summary>
    /// DIAG connection pointer
    /// </summary>
    public IChiConnection ChiDiagConnection { get; set; }

    /// <summary>
    /// Constructor initializes variables.
    /// </summary>
    public DeviceConnections()
    {
      // Every connection slot starts null, so check a slot before using it.
      portString = string.Empty;
      ChiIsiConnection = null;
      ChiJsonConnection = null;
      JsonConnectionType = ConnectionIdEnum.UNKNOWN;
      ChiDiagConnection = null;
    }
  }
}
