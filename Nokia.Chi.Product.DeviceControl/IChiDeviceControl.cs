using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// Full device-control contract. It inherits configure timeout, state changes, stress test and
    /// thermal zones from IChiDeviceControlPC, and initialise/release from the interfaces below it.
    /// ResponseTimeout is separate from the inherited ConfigureTimeout, so changing one does not
    /// affect the other. Most operations report failure through an integer status rather than an
    /// exception. The codes differ per method: 0 usually means success, but ReadTraceLog returns a
    /// file size, with 0 for an empty file. Check each method's documented codes instead of
    /// assuming a shared scheme. The call methods take a modem index. CallSetAutoanswerModeOn
    /// expects the device to already be in call mode. Results such as NetworkInfo, BootUpStatus and
    /// GyroscopeCalibData are structs, so callers receive copies.
    /// </summary>
    public interface IChiDeviceControl : IChiDeviceControlPC
    {
        /// <summary>
        /// Gets or sets the timeout value for responses.
        /// </summary>
        /// <value>
        /// The timeout value.
        /// </value>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Power off the device.
        /// </summary>
        /// <returns>
        /// <para>
        /// False, in case of command failure. 
        /// True, in case of success.
        /// </para>
        /// </returns>
        bool PowerOff();

        /// <summary>
        /// Start SleepTest
        /// </summary>
        /// <param name="sleeptime">sleeptime (in minutes as a part of an hour)</param>
        /// <param name="reset">If true, device is reset after the time</param>
        /// <returns><para>
        /// 0 for success. 
        /// 1 for invalid time.
        /// </para></returns>
        int SleepTest(Int32 sleeptime, bool reset);

        /// <summary>
        /// Outgoing Call: Set autoanswer mode OFF in networked-call
        /// </summary>
        /// <param name="modem">Intrested modem which is set back to normal mode</param>
        /// <returns>
        /// 0 for success
        /// 1 for error
        /// </returns>
        int CallSetAutoanswerModeOff(Int32 modem);

        /// <summary>
        /// Outgoing Call: Set autoanswer mode ON in networked-call
        /// Device with this command must already been in call mode whos status 
        /// can be read by call call status request parameter
        /// </summary>
        /// <param name="modem">modem</param>
        /// <returns>
        /// 0 for success
        /// 1 for error
        /// </returns>
        int CallSetAutoanswerModeOn(Int32 modem, NetworkRfMode rfMode, Operator oper);

        /// <summary>
        /// Outgoing Call: Ready to make networked call. Device must be in network call mode
        /// </summary>
        /// <param name="modem">modem</param>
        /// <returns>Information about selected modem</returns>
        NetworkInfo CallGetNetworkState(Int32 modem);

        /// <summary>
        /// Outgoing Call: Call status (Connection)
        /// </summary>
        /// <param name="modem">modem</param>
        /// <returns><see cref="Nokia.Chi.Product.DeviceControl.CallStatus">Call status</see></returns>
        CallStatus CallGetCallState(Int32 modem);
      
        /// <summary>
        /// Start Gyroscope Calibration.
        /// </summary>
        /// <returns>Calibration status.If no error, Gyroscope has been calibrated and calibration coefficients set. </returns>
        Nokia.Chi.Product.DeviceControl.GyroscopeCalibData CalibrateGyroscope();

        /// <summary>
        /// Write Trace info.
        /// </summary>
        /// <param name="traceInfo">Information to write as trace info.</param>
        /// <returns>
        /// 0 for success
        /// 1 for log quota exceed error
        /// 1 for log writing fail error
        /// 2 for generic error
        /// </returns>
        int WriteTraceInfo(string traceInfo);

        /// <summary>
        /// Read log files from the device using File Transfer.
        /// The Log file names are created by this API and returned back.
        /// </summary>
        /// <param name="logType">Log type</param>
        /// <param name="logRevision">Log revision</param>
        /// <param name="fileName">File name used for ReadAllTraceLogs</param>
        /// <param name="filePath">File path</param>
        /// <returns>
        /// File size or 
        /// 10001 for "File not found" and 
        /// 10002 for "Can't connect file system service" or
        /// 10003 for "Unknown error" or  
        /// 0 for file of length 0
        /// </returns>
        Int64 ReadTraceLog(Int32 logType, Int32 logRevision, string fileName, string filePath);

        /// <summary>
        /// Read log files from the device using File Transfer.
        /// The log file names are created by this API and parameter returned back.
        /// </summary>
        /// <param name="fileName">File name returned, Null if failure</param>
        /// <param name="filePath">File path</param>
        /// <returns>
        /// FileName
        /// </returns>
        List<LogFile> ReadAllTraceLogs(string fileName, string filePath);

        /// <summary>
        /// Read device bootup status.
        /// </summary>
        BootUpStatus ReadDeviceBootUpStatus();

        /// <summary>
        /// Test server config reset.
        /// </summary>
        /// <returns>
        /// 0 for success
        /// 1 for failure
        /// </returns>
        int TestServerConfigReset();

        /// <summary>
        /// Test server config read
        /// </summary>
        /// <param name="fileName">File name used for saving server configuration</param>
        /// <param name="filePath">File path</param>
        /// <returns>
        /// FileName
        /// </returns>
        string TestServerConfigRead(string fileName, string filePath);

        /// <summary>
        /// Test server config write.
        /// </summary>
        /// <param name="configurations">Configures</param>
        /// <returns>
        /// 0 above.
        /// 1 - General failure
        /// 2 - Too large string
        /// </returns>
        int TestServerConfigWrite(String[] configurations);

        /// <summary>
        /// Start Test Server process restart
        /// </summary>
        /// <returns>
        /// 0 for success
        /// 1 for error
        /// </returns>
        int TestServerReStart();

        /// <summary>
        /// Device modem reset
        /// </summary>
        /// <returns>
        /// 0 - if success, 1 if failure
        /// </returns>
        int DeviceModemReset();
    }
}
