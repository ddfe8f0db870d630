using System.Collections.Generic;
using Nokia.RD.MessageAPI.PhoneInfo.Tables;

namespace Nokia.Chi.Product.Information
{
  /// <summary>
  /// Defines the type of the server ISI.
  /// </summary>
  public enum ServerISIType
  {
    /// <summary>
    /// Server for test information.
    /// </summary>
    TestServerIsi,

    /// <summary>
    /// Server for RF NTA information.
    /// </summary>
    RfNtaIsi,

    /// <summary>
    /// Server for BB NA information.
    /// </summary>
    BbNtaIsi,
  }

  /// <summary>
  /// Interface defines limitations about device versions
  /// </summary>
  public interface IVersionInformation : IInitializable, IReleasable
  {
    #region Software versions

    /// <summary>
    /// Gets the used hardware version.
    /// </summary>
    /// <returns>Returns hardware version string.</returns>
    string GetHwVersion();
    
    /// <summary>
    /// Gets the used software version.
    /// </summary>
    /// <returns>Returns software version string.</returns>
    string GetSwVersion();

    /// <summary>
    /// Gets the used ENoSW version.
    /// </summary>
    /// <returns>Returns software version string.</returns>
    string GetEnoswVersion();

    /// <summary>
    /// Gets the used Modem software version.
    /// </summary>
    /// <returns>Returns modem software version string.</returns>
    string GetModemSwVersion();

    /// <summary>
    /// Gets the test server and NTA version.
    /// </summary>
    /// <returns>Returns the NTA version.</returns>
    ServerVersion TestServerVersion();

    /// <summary>
    /// Gets the test server and NTA version.
    /// </summary>
    /// <param name="type">Selects what kind of versions are acquired.</param>
    /// <returns>Returns the NTA version.</returns>
    ServerVersion TestServerVersion(ServerISIType type);

    /// <summary>
    /// Gets the device component info.
    /// </summary>
    /// <param name="component">Component to get desired component information.</param>
    /// <returns>Component info if successfully get the information otherwise it will raise exception</returns>
    /// <exception cref="System.Exception">If there is an exception from the underlying connection when trying to get the component info</exception>
    ComponentInfo DeviceComponentInfo(int component);

    /// <summary>
    /// Gets the device component info.
    /// </summary>
    /// <param name="component">Component to get desired component information.</param>
    /// <returns>Component info if successfully get the information otherwise it will raise exception</returns>
    /// <exception cref="System.Exception">If there is an exception from the underlying connection when trying to get the component info</exception>
    ComponentInfo DeviceComponentInfo(InfoComponentInfoTarget component);

    /// <summary>
    /// Gets device HW info list
    /// </summary>
    /// <returns>HW info list</returns>
    /// <exception cref="System.Exception">If there is an exception from the underlying connection or client when trying to get HW info list</exception>
    List<DeviceHwList> DeviceHwInfoList();
    #endregion
  }
  /// <summary>
  /// Defines the device information.
  /// </summary>
  public struct Info
  {
    /// <summary>
    /// Name title of the component.
    /// </summary>
    public string title;

    /// <summary>
    /// Value of the component.
    /// </summary>
    public string infodata;
  }

  /// <summary>
  /// Defines the server version.
  /// </summary>
  public struct ServerVersion
  {
    /// <summary>
    /// Component version
    /// </summary>
    public string version;

    /// <summary>
    /// Component release data
    /// </summary>
    public System.DateTime releaseDate;

    /// <summary>
    /// Release comment
    /// </summary>
    public string versionComment;
  }
}
