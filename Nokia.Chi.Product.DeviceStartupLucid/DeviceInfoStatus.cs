using System;

namespace Nokia.Chi.Product.DeviceStartupLucid
{
  /// <summary>
  /// Adds version data to the connection slots it inherits.
  /// </summary>
  public class DeviceInfoStatus : DeviceConnections
  {
    /// <summary>
    /// product serial number
    /// </summary>
    public string Psn { get; set; }

    /// <summary>
    /// numeric software version
    /// </summary>
    public string TestServerVersion { get; set; }

    /// <summary>
    /// version commit date, converted to UTC
    /// </summary>
    public DateTime ReleaseDate { get; set; }

    /// <summary>
    /// comment included in DOC-VERSION-REQ responce message
    /// </summary>
    public string TestServerVersionComment { get; set; }


    /// <summary>
    /// constructor
    /// </summary>
    public DeviceInfoStatus()
    {
      Psn = string.Empty;
      TestServerVersion = string.Empty;
      // new DateTime() equals DateTime.MinValue with Kind Unspecified, even though the property is
      // meant to hold a UTC date.
      ReleaseDate = new DateTime();
      TestServerVersionComment = string.Empty;
    }


  }
}
