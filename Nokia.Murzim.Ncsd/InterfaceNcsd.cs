using System;
using System.Collections.Generic;

namespace Nokia.Murzim.Ncsd
{
    /// <summary>
    /// IMurzimNcsd Interface
    /// </summary>
    public interface IMurzimNcsd: IInitializable, IReleasable
    {
        #region Keys and Information
        /// <summary>
        /// Reads the platform type designator.
        /// </summary>
        string ReadTypeDesignator();
        /// <summary>
        /// Reads the Model Name.
        /// </summary>
        string ReadModelName();
        /// <summary>
        /// Reads the Product Code.
        /// </summary>
        string ReadProductCode();
        /// <summary>
        /// Reads the IMEI
        /// </summary>
        string ReadImei();
        /// <summary>
        /// Reads the Production Serial Number.
        /// </summary>
        string ReadPsn();
        /// <summary>
        /// Reads the basic product code.
        /// </summary>
        string ReadBasicProductCode();
        /// <summary>
        /// Reads the Module Code.
        /// </summary>
        string ReadModuleCode();
        /// <summary>
        /// Reads HWVersion Infomation
        /// </summary>
        string ReadHwVersion();
        /// <summary>
        /// Reads SWVersion Infomation
        /// </summary>
        string ReadSwVersion();
        /// <summary>
        /// Reads The Public ID
        /// </summary>
        string ReadPublicId();
        /// <summary>
        /// Reads the NCSd Version Infomation
        /// </summary>
        string ReadNcsdVersion();
        /// <summary>
        /// Reads Bluetooth ID
        /// </summary>
        string ReadBtId();
        /// <summary>
        /// Reads WLAN Mac Address
        /// </summary>
        IList<string> ReadWlanMacAddress();
        /// <summary>
        /// Returns the state of the active SIML per subscription.
        /// </summary>
        /// <returns>Active SIMLock</returns>
        SimLockActiveInfo ReadSimLockActive();
        /// <summary>
        /// Returns the state of the temporary active simlock per subscription after TA reallocation.
        /// </summary>
        /// <returns>Temporary active simlock</returns>
        SimLockActiveInfo ReadSimLockActiveTemp();
        /// <summary>
        /// Reads the device battery level percentage
        /// </summary>
        int ReadBatteryLevel();
        /// <summary>
        /// Reads the operatorname from NCSD
        /// </summary>
        string ReadOperatorName();
        /// <summary>
        /// Sets the IMS test mode settings.
        /// </summary>
        /// <param name="enable"> Accepts the new IMS test mode setting value.</param>
        void SetImsTestModeSetting(bool enable);
        /// <summary>
        /// Reads the current IMS test mode settings.
        /// </summary>
        Nokia.WindowsPhone8.Definitions.Ncsd.WindowsPhone8ImsTestModeSettings ReadImsTestModeSetting();
        /// <summary>
        /// This function is used to set stock building state.
        /// </summary>
        /// <param name="eMode">Device mode</param>
        /// <param name="eResetMethod">Reset method</param>
        void SetDeviceMode(Nokia.WindowsPhone8.Definitions.Uefi.WindowsPhone8UefiStartFlag eMode, Nokia.WindowsPhone8.Definitions.OperatingMode.WindowsPhone8ResetMethod eResetMethod);
        /// <summary>
        /// Unlocks NV SPC based on supplied code string.
        /// </summary>
        /// <param name="codeString">SPC code as string</param>
        void UnlockNvSpc(string codeString);
        /// <summary>
        /// Reads manufacturer model name information from NCSD.
        /// </summary>
        string ReadManufacturerModelName();
        /// <summary>
        /// Reads product validation key (PVK) presence information.
        /// </summary>
        bool ReadPvkAvailable();
        /// <summary>
        /// Reads Manufacturing equipment ID.
        /// </summary>
        string ReadMeid();
        /// <summary>
        /// Reads the service tag from NCSD
        /// </summary>
        byte[] ReadServiceTag(byte[] terminalChallenge);
        /// <summary>
        /// Reads the security mode flag from EEPROM
        /// </summary>
        Nokia.WindowsPhone8.Definitions.Ncsd.WindowsPhone8SecurityMode ReadSecurityMode();
        /// <summary>
        /// Reads the config access mode from EEPROM
        /// </summary>
        Nokia.WindowsPhone8.Definitions.Ncsd.WindowsPhone8ConfigAccessMode ReadConfigAccessMode();
        /// <summary>
        /// Reads the RD certificate available flag
        /// </summary>
        bool ReadRdCertificateAvailable();
        /// <summary>
        /// If BSP version present in EFS returns the version information.
        /// </summary>
        string ReadBspVersion();
        /// <summary>
        /// If AK version present in EFS returns the version information.
        /// </summary>
        string ReadAkVersion();
        /// <summary>
        /// Reads log file size. If log file is not supported command or no log file has been created will return 0.
        /// Known log file names can be read with command readSupportedLogFiles.
        /// </summary>
        /// <param name="logFileName">log file name</param>
        /// <returns>log file size in bytes</returns>
        int ReadLogFileSize(string logFileName);
        /// <summary>
        /// Reads log file.
        /// </summary>
        /// <param name="logFileName">log file name</param>
        /// <param name="offset">reading starting offset</param>
        /// <param name="size">size to be read</param>
        /// <returns>data read from log file</returns>
        LogFileContent ReadLogFile(string logFileName, int offset, int size);
        /// <summary>
        /// Deletes log file from user area.
        /// </summary>
        /// <param name="logFileName">log file name</param>
        void DeleteLogFile(string logFileName);
        /// <summary>
        /// Writes security driver log level.
        /// </summary>
        /// <param name="eLogLevel">New value for current log level.</param>
        void SetSecurityDriverLogLevel(Nokia.WindowsPhone8.Definitions.WindowsPhone8SecurityDriverLogLevel eLogLevel);
        /// <summary>
        /// Reads NCS type designator from NCSD
        /// </summary>
        string ReadNCSdTypeDesignator();
        /// <summary>
        /// Reads if the production done state is on
        /// </summary>
        bool ReadProductionDoneState();
        /// <summary>
        /// Reads if UEFI secure boot is enabled
        /// </summary>
        bool ReadUefiSecureBootEnabled();
        /// <summary>
        /// Returns the current high voltage battery authentication failed count
        /// </summary>
        int ReadHVBatteryAuthFailedCount();
        /// <summary>
        /// Returns the current high voltage battery authentication success count
        /// </summary>
        int ReadHVBatteryAuthSuccessCount();
        /// <summary>
        /// Returns the maximum number of allowed tries the high voltage battery can be stored
        /// </summary>
        int ReadHVBatteryMaxTriesCount();        
        /// <summary>
        /// Returns the high voltage battery unique ID as byte array
        /// </summary>
        byte[] ReadHVBatteryUid();
        /// <summary>
        /// Reads list of supported log files
        /// </summary>
        IList<string> ReadSupportedLogFiles();
        /// <summary>
        /// Reads if the platform secure boot is enabled
        /// </summary>
        bool ReadPlatformSecureBootEnabled();
        /// <summary>
        /// Reads if secure FFU is enabled
        /// </summary>
        bool ReadSecureFfuEnabled();
        /// <summary>
        /// Reads if debug is disabled with HAPs
        /// </summary>
        bool ReadDebugDisabled();
        /// <summary>
        /// Reads if SHK is enabled.
        /// </summary>
        bool ReadSHKEnabled();
        /// <summary>
        /// Sets the APN settings.
        /// </summary>
        void SetApnSettings();
        /// <summary>
        /// This function is to read the device mode.
        /// </summary>
        Nokia.WindowsPhone8.Definitions.OperatingMode.WindowsPhone8ProductOperatingMode ReadDeviceMode();
        /// <summary>
        /// Returns serial number as string
        /// </summary>
        string ReadSerialNumber(int subscriptionId);
        /// <summary>
        ///  Reads the PRL id value from subscription 1
        /// </summary>
        string ReadPrlId();
        /// <summary>
        /// Reads the label id
        /// </summary>
        string ReadLabelId();
        /// <summary>
        /// Reads the configuration id information from NCSD
        /// </summary>
        string ReadConfigurationId();
        #endregion
        #region Commands
        /// <summary>
        /// Resets phone.
        /// </summary>
        void ResetPhone();
        /// <summary>
        /// Returns supported test mode boot methods
        /// </summary>
        IList<string> ReadSupportedTestModeBootMethods();
        #endregion
    }
}
