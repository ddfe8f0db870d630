using System;
using Nokia.RD.MessageAPI.SosTest.Tables;

namespace Nokia.Chi.Product.Charging
{
    // Backup battery charge/discharge test result
    // in mV
    public struct BackupBatteryResult
    {
        public int InitialVoltage;
        public int ResultVoltage;
        /// <summary>
        /// The mV unit above covers the two voltage fields only. TestStatus is a status code.
        /// </summary>
        public int TestStatus;
    }

    public struct BatteryStatus
    {
        /// <summary>
        /// Battery test result status.
        /// </summary>
        public int TestResultStatus;
        /// <summary>
        /// Battery voltage [mV].
        /// </summary>
        public int BatteryVoltage;
        /// <summary>
        /// Battery capacity level [%].
        /// </summary>
        public int BatteryCapacityLevel;
    }

    /// <summary>
    /// Filled by EmControlBoostTest. The four Measured fields are voltages in mV, and TestStatus is
    /// a status code rather than a voltage.
    /// </summary>
    public struct EmBoostStatus
    {
        public int TestStatus;
        public int MeasuredVbat;
        public int MeasuredByPassVoltage;
        public int MeasuredLowBoostVoltage;
        public int MeasuredHighBoostVoltage;
    }

    /// <summary>
    /// ConfigureTimeout is a long in milliseconds, while ResponseTimeout is a TimeSpan, so convert
    /// units when carrying a value from one to the other. The on/off methods report timeout or
    /// failure by returning false, so callers must check the result.
    /// </summary>
    public interface IChiCharging : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets Charging Configure AT-command execution timeout in milliseconds
        /// </summary>
        long ConfigureTimeout { get; set; }

        /// <summary>
        /// Event response timeout. Charging control and self diagnostic responses
        /// take a while.
        /// </summary>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Sets charging target voltage to mobile internal charging.
        /// <param name="voltage">Charging target voltage in mV</param>
        /// </summary>
        bool SetChargingTargetVoltage(int voltage);
        
        /// <summary>
        /// Sets charging input current limit. 
        /// <param name="inputCurrent">Charging input current limit in mA</param>
        /// </summary>
        bool SetChargingInputCurrent(int inputCurrent);

        /// <summary>
        /// Gets the current battery voltage (VBattery).
        /// </summary>
        /// <returns>Battery voltage</returns>
        int GetBatteryVoltage();

        /// <summary>
        /// Gets the current battery status.
        /// </summary>
        /// <returns>The Battery status indication with measured voltage and remaining voltage</returns>
        BatteryStatus GetBatteryStatus();

        /// <summary>
        /// Turns usb charging on.
        /// </summary>
        /// <returns>True if succeeded, false if timeout or failure.</returns>
        bool UsbChargingControlOn();

        /// <summary>
        /// Turns usb charging off.
        /// </summary>
        /// <returns>True if succeeded, false if timeout or failure.</returns>
        bool UsbChargingControlOff();

        /// <summary>
        /// Turns wireless charging on.
        /// </summary>
        /// <returns>True if succeeded, false if timeout or failure.</returns>
        bool WirelessChargingControlOn();

        /// <summary>
        /// Turns wireless charging off.
        /// </summary>
        /// <returns>True if succeeded, false if timeout or failure.</returns>
        bool WirelessChargingControlOff();

        /// <summary>
        /// ConfigureTest sleeve detection test.
        /// The sleeve detection is started by executing AT+EMPCHAR=2.
        /// The Self Diagnostic Status is stored into EMPStatusBuffer.
        /// </summary>
        /// <param name="maxSampleCount">Sets the number of measurements.</param>
        /// <param name="timeout">Sets the timeout in milliseconds.</param>
        /// <returns>WlcSleeveStatus measurement result structure.</returns>
        WLCSleeveStatus WirelessChargerSleeveDetection(int maxSampleCount, uint timeout);

        /// <summary>
        /// Executes empower boost mode test. (AT+EMPCHAR=4).
        /// </summary>
        /// <returns>EmBoostStatus: measure status, measured voltages in mV.</returns>
        EmBoostStatus EmControlBoostTest();

        /// <summary>
        /// Sets Battery Current and runs test(AT+EMPCHAR=3).
        /// </summary>
        /// <param name="battCurrent">Battery current -32767 - 32767 mA</param>
        /// <returns>True if command is successful.</returns>
        bool SetBatteryCurrent(int battCurrent);

        /// <summary>
        /// Executes one measurement sample, get measurement values.
        /// </summary>
        /// <param name="adcChannel">AD Converter Channel Name (AT) symbol.</param>
        /// <param name="readCount">Number of measurements to be executed</param>
        /// <returns>One adcData structure.</returns>
        adcData ReadAdcChannel(EmControlAdcLogicalChannel adcChannel, uint readCount);
        
        /// <summary>
        /// Executes ADC triggered comparison measurement.
        /// </summary>
        /// <param name="adcChannel">AD Converter Channel Name (AT) symbol.</param>
        /// <param name="readCount">Number of measurements to be executed</param>
        /// <param name="compOp">ADC Conversion Result comparison Method (OR / AND)</param>
        /// <param name="measDelay">Time delay between each adc trigger check.</param>
        /// <param name="timeout">Trigger timeout value.</param>
        /// <param name="limit1">Upper measurement limit.</param>
        /// <param name="limit2">Lower measurement limit.</param>
        /// <returns>adcData structure.</returns>
        adcData ReadAdcTriggerChannel(EmControlAdcLogicalChannel adcChannel, uint readCount, EmControlCompareOperation compOp, uint measDelay, uint timeout, int limit1, int limit2);
        
        /// <summary>
        /// Turns wireless charging on. Tests EmControlWlc.Begin().
        /// </summary>
        bool WirelessChargingOn();

        /// <summary>
        /// Turns wireless charging off. Tests EmControlWlc.End().
        /// </summary>
        bool WirelessChargingOff();

        /// <returns>wlcType</returns>
        wlcType GetWirelessChargingType();

        /// <summary>
        /// Charges the battery with 5µA for specified time and then executes ADC measurement
        /// (BSI). AT+EMPSCHAR=129,0.
        /// </summary>
        /// <param name="waitTime">Charging time in ms.</param>
        BackupBatteryResult BackUpBattCharge(int waitTime);

        /// <summary>
        /// Discharges the battery with 5µA for specified time and then executes ADC measurement
        /// (BSI). AT+EMPSCHAR=129,1.
        /// </summary>
        /// <param name="waitTime">Charging time in ms.</param>
        BackupBatteryResult BackUpBattDischarge(int waitTime);
    }

    /// <summary>
    /// C# lets any int be cast into this enum without throwing, so SelfDiagStatus can hold a value
    /// with no name here. Check for the named values explicitly rather than assuming a match.
    /// </summary>
    public enum SelfDiagnosticStatus
    {
        WlcSleeveDetectionOk = 0,
        WlcSleeveDetectionTooShort = 0x00000001,
        WlcSleeveDetectionTooLong = 0x00000002
    }

    /// <summary>
    /// Returned by WirelessChargerSleeveDetection, which takes its timeout argument as a uint in
    /// milliseconds.
    /// </summary>
    public struct WLCSleeveStatus
    {
        public int TestStatus;
        public int MeasureSampleCount;
        public uint TresholdTime;
        public SelfDiagnosticStatus SelfDiagStatus;
    }

    /// <summary>
    /// One instance summarises all readCount measurements taken by ReadAdcChannel or
    /// ReadAdcTriggerChannel. Min, Max, Median and Mean are ints, so they carry no fractional part.
    /// </summary>
    public struct adcData
    {
        public int Status;
        public EmControlAdcLogicalChannel Channel;
        public int Min;
        public int Max;
        public int Median;
        public int Mean;
    }

    /// <summary>
    /// Returned by GetWirelessChargingType, with Status carried alongside the reported Type.
    /// </summary>
    public struct wlcType
    {
        public int Status;
        public EmControlWlcType Type;
    }
}
