/*
 * Record of one port found on the host: its connection type, device path, bus-reported description
 * and presence status.
 */
using Nokia.Lucid.DeviceInformation;
using System;


namespace Nokia.Chi.Product.DeviceStartupLucid
{

  public class ConnectionInfo
  {
    public ConnectionIdEnum ConnectionType { get; set; }
    public string PortString { get; set; }
    public string DeviceDescription { get; set; }
    public DeviceStatus ConnectionStatus { get; set; }

    public ConnectionInfo()
    {
      // Stays UNKNOWN when the port's matching id contains none of the mi_02, mi_04, mi_05 or
      // mi_06 markers.
      ConnectionType = ConnectionIdEnum.UNKNOWN;
      PortString = String.Empty;
      DeviceDescription = String.Empty;
      ConnectionStatus = DeviceStatus.Unknown;
    }

  }

}
