namespace Nokia.Chi.Product.Information
{
  /// <summary>
  /// A struct containing Device ID and associated data pairs
  /// </summary>
  public struct DeviceHwList
  {
    /// <summary>
    /// Hardware component id
    /// </summary>
    public int componentId;

    /// <summary>
    /// Hardware components name
    /// </summary>
    public string componentName;

    /// <summary>
    /// Structure containing HW components
    /// </summary>
    public Info[] componentInfos;
  }
}
