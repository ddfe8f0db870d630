namespace Nokia.Chi.Product.Information
{
  /// <summary>
  /// Definition of Phone version info ISI message
  /// </summary>
  public struct ComponentInfo
  {
    /// <summary>
    /// Holds response status
    /// </summary>
    public int respStatus;

    /// <summary>
    /// The componentid is from "ComponentInfo.h". 
    /// See "LocalCompId" table in global.preprocessedinfo.pkgdoc.html page.
    /// </summary>
    public int componentId;

    /// <summary>
    /// The name of the component
    /// </summary>
    public string componentName;

    /// <summary>
    /// Array contains keypairs
    /// </summary>
    public Info[] componentInfos;
  }
}
