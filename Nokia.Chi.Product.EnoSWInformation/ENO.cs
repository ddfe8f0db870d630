namespace Nokia.Chi.Product.EnoSWInformation
{
    using System;
    using Nokia.Chi.Product;
    using Nokia.Marvin.Utilities;
    
    /// <summary>
    /// Defines the values for factory power off/reset modes. Must match on ENO side
    /// </summary>
    public enum DeviceMode
    {
        /// <summary>
        /// <p>
        /// Flash mode
        /// </p>
        /// 
        /// </summary>
        Flash,
        /// <summary>
        /// <p>
        /// Normal mode
        /// </p>
        /// 
        /// </summary>
        Normal,
        /// <summary>
        /// <p>
        /// Test mode
        /// </p>
        /// 
        /// </summary>
        Test,
        /// <summary>
        /// <p>
        /// Power off mode
        /// </p>
        /// 
        /// </summary>
        PowerOff,
        /// <summary>
        /// <p>
        /// Power off immediately mode
        /// </p>
        /// 
        /// </summary>
        PowerOffImmediate,
    }
    
    /// <summary>
    /// Defines the values for reset methods. Must match on ENO side
    /// </summary>
    public enum ResetMethod
    {
        /// <summary>
        /// <p>
        /// Software reset
        /// </p>
        /// 
        /// </summary>
        SwReset,
        /// <summary>
        /// <p>
        /// Hardware reset
        /// </p>
        /// 
        /// </summary>
        HwReset,
    }
    
    /// <summary>
    /// Defines the interface for TAP information retrieval through ENO
    /// Vanila generic API.
///
    /// </summary>
    [CLSCompliantAttribute(false)]
    public interface IChiEnoSWInformation : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets the configure timeout.
        /// 
        /// </summary>
        /// <value>
        /// The configure timeout.
        /// </value>
        System.TimeSpan ConfigureTimeout { get; set; }
        /// <summary>
        /// Gets or sets the response timeout.
        /// 
        /// </summary>
        /// <value>
        /// The response timeout.
        /// </value>
        System.TimeSpan ResponseTimeout { get; set; }
        /// <summary>
        /// <p>
        /// Get Product type designator
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "TypeDesignator"
        /// </remarks>
        string GetTypeDesignator();
        /// <summary>
        /// <p>
        /// Get product serial number.
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// Product serial number
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "PSN"
        /// </remarks>
        string GetPsn();
        /// <summary>
        /// <p>
        /// Get hardware version.
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="string"/>Hardware version
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "HwVersion"
        /// </remarks>
        string GetHwVersion();
        /// <summary>
        /// <p>
        /// Get software version.
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="string"/>Software version
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "SwVersion"
        /// </remarks>
        string GetSwVersion();
        /// <summary>
        /// <p>
        /// Get international mobile equipment identity number for CDMA phones
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// Imei
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "IMEI"
        /// </remarks>
        string GetImei();
        /// <summary>
        /// <p>
        /// Write product serial number.
        /// </p>
        /// 
        /// </summary>
        /// <param name="psn">
        /// Psn type designator containing
        ///            Syntax: 20 chars (numbers and capital letters)
        /// </param>
        /// 
        /// <returns>
        /// successful or not
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "WritePsn"
        /// </remarks>
        bool WritePsn(string psn);
        /// <summary>
        /// <p>
        /// Write HW version.
        /// </p>
        /// 
        /// </summary>
        /// <param name="hwid">
        /// HW version containing
        ///            Syntax: 6-7 chars (0-9, A-Z, a-z, .)
        /// </param>
        /// 
        /// <returns>
        /// successful or not
        /// </returns>
        /// 
        /// <remarks>
        /// <p>
        /// Wraps the "Request Info from EUT" ENO command with the "WriteHwid"
        /// </p>
        /// 
        /// Command format will be: WHWD68.7
        /// </remarks>
        bool WriteHwid(string hwid);
        /// <summary>
        /// <p>
        /// Get Basic Product Code.
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// basic product code
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "BasicProdCode"
        /// </remarks>
        string GetBasicProductCode();
        /// <summary>
        /// <p>
        /// Write Basic Product Code.
        /// Command format will be: WBAS<BasicProdCode>
        /// </p>
        /// 
        /// </summary>
        /// <param name="basicprodcode">
        /// Basic product code containing
        ///            Syntax: 12 chars (0-9, A-Z, a-z, .)
        /// </param>
        /// 
        /// <returns>
        /// successful or not
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "WriteBasicProdCode"
        /// </remarks>
        bool WriteBasicProductCode(string basicprodcode);
        /// <summary>
        /// <p>
        /// Sets the device mode.
        /// </p>
        /// 
        /// </summary>
        /// <param name="deviceMode">
        /// mode to set
        /// </param>
        /// <param name="resetMethod">
        /// method for the mode
        /// </param>
        /// 
        /// <returns>
        /// successful or not
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "DeviceMode" ENO command with the given parameters
        /// </remarks>
        bool SetDeviceMode(DeviceMode deviceMode, ResetMethod resetMethod);
        /// <summary>
        /// <p>
        /// Get PPVIP flag
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// PPVIP flag
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with "ProductionDone"
        /// </remarks>
        string GetProductionDoneState();
        /// <summary>
        /// <p>
        /// Get BatteryLevel value between 0 to 6.
        ///              Represents the phone’s battery level.
        ///              (0 = 20msec gap to 6 = 120msec gap)
        /// </p>
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// BatteryLevel value
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with "BatteryLevel"
        /// </remarks>
        int GetBatteryLevel();
        /// <summary>
        /// <p>
        /// Write complete NV data.
        /// Command format will be: ONVR<NVDataID>(<NVData>)
        /// </p>
        /// 
        /// </summary>
        /// <param name="NVDataId">
        /// Id/Name of the NV Data item that is written
        /// </param>
        /// <param name="NVData">
        /// New NV Data item content that will be written
        /// </param>
        /// 
        /// <returns>
        /// successful or not
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "WriteNVData"
        /// </remarks>
        bool WriteNVData(int NVDataId, byte[] NVData);
        /// <summary>
        /// <p>
        /// Write indexed NV data.
        /// Command format will be: INVR<NVDataID>,<Index>(<NVData>)
        /// </p>
        /// 
        /// </summary>
        /// <param name="NVDataId">
        /// Id/Name of the NV Data item that is written
        /// </param>
        /// <param name="NVDataIndex">
        /// Index in 16 byte step of the NV Data item that is written
        /// </param>
        /// <param name="NVData">
        /// New NV Data item content that will be written
        /// </param>
        /// 
        /// <returns>
        /// successful or not
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "WriteIndexedNVData"
        /// </remarks>
        bool WriteIndexedNVData(int NVDataId, int NVDataIndex, byte[] NVData);
        /// <summary>
        /// <p>
        /// Read complete NV data.
        /// Command format will be: RNVR<NVDataID>
        /// </p>
        /// 
        /// </summary>
        /// <param name="NVDataId">
        /// Id/Name of the NV Data item that is read
        /// </param>
        /// 
        /// <returns>
        /// NV data item content
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "ReadNVData"
        /// </remarks>
        byte[] ReadNVData(int NVDataId);
        /// <summary>
        /// <p>
        /// Read indexed NV data.
        /// Command format will be: RTNVR<NVDataID>
        /// </p>
        /// 
        /// </summary>
        /// <param name="NVDataId">
        /// Id/Name of the NV Data item that is read
        /// </param>
        /// <param name="NVDataIndex">
        /// Index in 16 byte step of the NV Data item that is read
        /// </param>
        /// 
        /// <returns>
        /// NV data item content
        /// </returns>
        /// 
        /// <remarks>
        /// Wraps the "Request Info from EUT" ENO command with the "ReadIndexedNVData"
        /// </remarks>
        byte[] ReadIndexedNVData(int NVDataId, int NVDataIndex);
    }
}
