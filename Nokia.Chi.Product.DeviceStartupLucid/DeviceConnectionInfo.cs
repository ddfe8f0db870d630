/*
 * Groups one device's ports under a shared port-string prefix; type designator and Psn start
 * empty.
 */
using System.Collections.Generic;

namespace Nokia.Chi.Product.DeviceStartupLucid
{
  public class DeviceConnectionInfo
  {
    public List<ConnectionInfo> ConnectionList;
    public string PortString { get; set; }
    public string TypeDesignator { get; set; }
    public string Psn { get; set; }


    /// <summary>
    /// Constructor initializes variables.
    /// </summary>
    public DeviceConnectionInfo()
    {
      Psn = string.Empty;
      TypeDesignator = string.Empty;
      // Created here so callers can add to ConnectionList without a null check.
      ConnectionList = new List<ConnectionInfo>();
    }


  }
}
