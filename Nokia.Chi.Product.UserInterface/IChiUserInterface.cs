namespace Nokia.Chi.Product.UserInterface
{
    using System;
    using System.Collections.Generic;
    using Nokia.Chi;
    using Nokia.Chi.Connectivity;

    /// <summary>
    /// Functions to use in user interface tests.
    /// </summary>
    [CLSCompliant(false)]
    public interface IChiUserInterface : IInitializable, IReleasable
    {
        /// <summary>
        /// Request timeout in milliseconds. The time duration in which MARVIN has to receive
        /// response from target.
        /// </summary>
        long ConfigureTimeout { get; set; }

        /// <summary>
        /// Gets or sets the response timeout time span. The time duration to wait the notification from target.
        /// </summary>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Starts the touch test.
        /// </summary>
        /// <returns>Response status.</returns>
        int TouchTestStart();

        /// <summary>
        /// Reads the touch test configuration.
        /// </summary>
        /// <returns>Maximum x and y coordinates.</returns> 
        TouchConf TouchTestConfigurationRead();

        /// <summary>
        /// Touch test result reading command, Interface reads the touch event
        /// and releases it to component layer.
        /// </summary>
        /// <param name="responseStatus">
        /// ResponseStatus >= 0 > Read response (Size of the list that contains lists of events, event x, y, pressure and type )
        /// ResponseStatus = -2 > Unexpected error has accord on target, e.g. internal overflow happened
        /// ResponseStatus = -1 > Timeout error, read event was not recieved in the expected time
        /// ResponseStatus = -105 Incorrect Amount Of Arguments
        /// ResponseStatus = -128 Touch test not running
        /// ResponseStatus = -800 Touch Service Already in Use
        /// ResponseStatus = -801 Touch Service GetPixel Failed
        /// ResponseStatus = -802 Revert display failed
        /// ResponseStatus = -803 UI not responding
        /// ResponseStatus = -804 External display not supporting touch
        /// </param>
        /// <returns>List that contains lists of events, event
        /// x, y, pressure and type {pressed,move,release}</returns>
        [CLSCompliant(false)]
        TouchEvent[] TouchTestResultRead(out int responseStatus);

        /// <summary>
        /// Stops the touch test
        /// </summary>
        /// <returns>Response status</returns>
        int TouchTestStop();

        /// <summary>
        /// Basic display test sub-command, which enables automated verification 
        /// that all the pixels on the display are working properly. Target displays 
        /// test pattern for duration of 3 second
        /// </summary>
        /// <param name="dispID">display ID</param>
        /// <param name="pattern">Test pattern to be used</param>
        /// <example>
        /// var status = display.DisplayTestPicture(1, DisplayPattern.AllOn);
        /// </example>
        /// <returns>Response status</returns>
        int DisplayTestPicture(int dispID, DisplayPattern pattern);

        /// <summary>
        /// Basic display test sub-command, which enables automated verification 
        /// that all the pixels on the display are working properly. Target displays 
        /// test pattern for duration of 3 second
        /// </summary>
        /// <param name="dispID">display ID</param>
        /// <param name="pattern">Test pattern to be used</param>
        /// <example>
        /// var status = display.DisplayTestPicture(1, 2);
        /// </example>
        /// <returns>Response status</returns>
        int DisplayTestPicture(int dispID, int pattern);

        /// <summary>
        /// Starts the keypad test.
        /// </summary>
        /// <returns>Response status</returns>
        int KeypadTestStart();

        /// <summary>
        /// Stops the keypad test.
        /// </summary>
        /// <returns>Response status</returns>
        int KeypadTestStop();

        /// <summary>
        /// Keypad result reading command
        /// 
        /// Interface returns the received event type: press or release.
        /// </summary>
        /// <returns>
        /// ResponseStatus >= 0 Amount of read events
        /// ResponseStatus = -1 Timeout error, read event was not recieved in the expected time
        /// ResponseStatus = -2 Unexpected error has accord on target, e.g. internal overflow happened
        /// ResponseStatus = -105 Incorrect Amount Of Arguments
        /// ResponseStatus = -128 Keypad test not running
        /// ResponseStatus = -800 invalid Response from Keyapp
        /// </returns>
        KeypadResult KeypadResultRead();

        /// <summary>
        /// Turns off all controllable LEDs in the phone.
        /// </summary>
        /// <returns>Response status</returns>
        int AllLedOff();

        /// <summary>
        /// Turns off the LEDs for the specified LED-channels.
        /// </summary>
        /// <param name="channels">Value returned from LedConfRead command. Use LedChannelBitmap.</param>
        /// <returns>Response status</returns>
        [CLSCompliant(false)]
        int LedControlOff(uint channels);

        /// <summary>
        /// Turns on the LEDs for the specified LED-channels.
        /// </summary>
        /// <param name="channels">LED-cahnnels to turn on. Values returned from LedConfRead command. Use LedChannelBitmap.</param>
        /// <param name="intensity">Value between 0 and 100</param>
        /// <returns>Response status</returns>
        [CLSCompliant(false)]
        int LedControlOn(uint channels, int intensity);

        /// <summary>
        /// Reads specified test LED channels from EDK.
        /// </summary>
        /// <returns>LED configuration for the phone.</returns>
        LedChannels LedConfRead();

        /// <summary>
        /// Calibration test to calibrate IHF gain.
        /// </summary>
        /// <returns>Response status</returns>
        int AudioTestIhfSelfCalibrate();

        /// <summary>
        /// When calibration mode is set, factory color calibration
        /// sets the relevant LCD test pattern
        /// </summary>
        /// <param name="colorCalibPicture">see <see cref="ColorCalibrationPicture" /></param>
        /// <returns>Response status</returns>
        int DisplayCalibrationPicture(ColorCalibrationPicture colorCalibPicture);

        /// <summary>
        /// When calibration mode is set, factory color calibration 
        /// sets the relevant LCD test pattern
        /// </summary>
        /// <param name="colorCalibMode">see <see cref="ColorCalibrationMode" /></param>
        /// <returns>Response status</returns>
        int SetDisplayCalibrationMode(ColorCalibrationMode colorCalibMode);

        /// <summary>
        /// Requests write display calibration data.
        /// </summary>
        /// <param name="colorCalibData">see <see cref="ColorCalibrationData" /></param>
        /// <returns>Response status</returns>
        int DisplayWriteCalibrationData(ColorCalibrationData colorCalibData);

        /// <summary>
        /// Requests current display calibration information from the server.
        /// </summary>
        /// <returns>see <see cref="DisplayCalibTargetsData" /></returns>
        DisplayCalibTargetsData DisplayCalibrationTargetsRead();

        /// <summary>
        /// Requests delete display calibration data.
        /// </summary>
        /// <returns>Response status</returns>
        int DisplayCalibrationDelete();

        /// <summary>
        /// When calibration mode is set, factory white balance 
        /// sets the relevant LCD test pattern.
        /// </summary>
        /// <param name="calibMode">see <see cref="ColorCalibrationMode" /></param>
        /// <returns>see <see cref="DisplayWbData" /></returns>
        DisplayWbData SetDisplayWbCalibrationMode(ColorCalibrationMode calibMode);

        /// <summary>
        /// Requests write display WhitePoint Calibration data.
        /// </summary>
        /// <param name="wbData">Whitepoint value</param>
        /// <returns>Response status</returns>
        int WriteDisplayWbCalibrationData(XyzPoints wbData);

        /// <summary>
        /// Requests set display white point default.
        /// </summary>
        /// <returns>Response status</returns>
        int SetDisplayWhitePointDefault();

        /// <summary>
        /// Requests display white point calibration deletion.
        /// </summary>
        /// <returns>Response status</returns>
        int DisplayWhitePointCalDelete();

        /// <summary>
        /// Requests touch FW information.
        /// </summary>
        /// <returns>see <see cref="TouchFwData"/></returns>
        TouchFwData TouchFwInfoGet();

        /// <summary>
        /// Requests touch FW update.
        /// </summary>
        /// <returns>see <see cref="TouchFwData"/></returns>
        TouchFwData TouchFwUpdate();

        /// <summary>
        /// Proximity test start.
        /// </summary>
        /// <returns>Response status.</returns>
        int ProxyTestStart();

        /// <summary>
        /// Requests proximity events list.
        /// </summary>
        /// <returns>see <see cref="ProxyEvents"/></returns>
        ProxyEvents ProxyEventsRead();

        /// <summary>
        /// Proximity test stop.
        /// </summary>
        /// <returns>Response status.</returns>
        int ProxyTestStop();        
    }

    /// <summary>
    /// Test phases.
    /// </summary>
    public enum TestPhase
    {
        /// <summary>
        /// Hardware is set for linearisation
        /// </summary>
        SetHwForLinearisation = 0,
        /// <summary>
        /// Display driver linearisation output
        /// </summary>
        SetLinearisetOutput = 1,
        /// <summary>
        /// Verification mode
        /// </summary>
        VerificationMode = 2,
    }

    /// <summary>
    /// Display measurement process.
    /// </summary>
    public enum CalibMeasurementProcess
    {
        /// <summary>
        /// Measurements are done for creating the linearisation
        /// </summary>
        ForLinearisation = 1,
        /// <summary>
        /// Measurements are done after linearisation is applied to display
        /// </summary>
        WithLinearisation = 2
    }

    /// <summary>
    /// Color data of the tiles when calibration is on.
    /// </summary>
    public struct BoxColorData
    {
        /// <summary>
        /// Tile RedValue
        /// </summary>
        public byte Red;
        /// <summary>
        /// Tile GreenValue
        /// </summary>
        public byte Green;
        /// <summary>
        /// Tile BlueValue
        /// </summary>
        public byte Blue;
    }

    /// <summary>
    /// Display color mode calibration settings.
    /// </summary>
    public struct ColorCalibrationMode
    {
        /// <summary>
        /// Calibration test phase
        /// </summary>
        public TestPhase TestPhase;
        /// <summary>
        /// false = off, true = on
        /// </summary>
        public bool TestOngoing;
        /// <summary>
        /// The selected backlight intensity during measurement
        /// </summary>
        public int BacklightIntensity;
    }

    /// <summary>
    /// Display color mode calibration measured XYZ data struct.
    /// </summary>
    public struct CalibrationDataMeasured
    {
        /// <summary>
        /// RedValue
        /// </summary>
        public byte Red;        
        /// <summary>
        /// GreenValue
        /// </summary>
        public byte Green;        
        /// <summary>
        /// BlueValue
        /// </summary>
        public byte Blue;

        /// <summary>
        /// x value
        /// </summary>
        public float X;   

        /// <summary>
        /// y value
        /// </summary>
        public float Y;   

        /// <summary>
        /// z value
        /// </summary>
        public float Z;        
    }

    /// <summary>
    /// Display color mode calibration information struct.
    /// </summary>
    public struct ColorCalibrationData
    {
        /// <summary>
        /// Measurement Process
        /// </summary>
        public CalibMeasurementProcess CalibrationMeasurementProcess;
        /// <summary>
        /// Measurement Date
        /// </summary>
        public DateTime MeasurementDate;
        /// <summary>
        /// Camera Identification
        /// </summary>
        public String CameraId;
        /// <summary>
        /// Spectometer Identification.
        /// </summary>
        public String SpectometerId;
        /// <summary>
        /// Tester Identification
        /// </summary>
        public String TesterId;
        /// <summary>
        /// measured calibration data (log2log, linear) struct
        /// </summary>
        public System.Collections.Generic.List<CalibrationDataMeasured> CalibrationDatas;
    }

    /// <summary>
    /// XYZ Point data struct
    /// </summary>
    public struct XyzPoints
    {
        /// <summary>
        /// x value
        /// </summary>
        public float X;            

        /// <summary>
        /// y value
        /// </summary>
        public float Y;             

        /// <summary>
        /// z value
        /// </summary>
        public float Z;             
    }

    /// <summary>
    /// White balance struct
    /// </summary>
    public struct DisplayWbData
    {
        /// <summary>
        /// Status
        /// </summary>
        public int testStatus;
        /// <summary>
        /// XYZ base values.
        /// </summary>
        public XyzPoints wbBase;
    }

    /// <summary>
    /// Basic display calibration targets.
    /// </summary>
    public struct DisplayCalibTargetsData
    {
        /// <summary>
        /// Status
        /// </summary>
        public int testStatus;
        /// <summary>
        /// White point XYZ values
        /// </summary>
        public XyzPoints WhitePoint;
        /// <summary>
        /// Red point XYZ values
        /// </summary>
        public XyzPoints RedPoint;
        /// <summary>
        /// Blue point XYZ values
        /// </summary>
        public XyzPoints BluePoint;
        /// <summary>
        /// Green point XYZ values
        /// </summary>
        public XyzPoints GreenPoint;
    }

    /// <summary>
    /// Color Managemant picture struct
    /// </summary>
    public struct ColorCalibrationPicture
    {
        /// <summary>
        /// Total Height for bitmap
        /// </summary>
        public int BoxHeight;       

        /// <summary>
        /// Total Width for bitmap
        /// </summary>
        public int BoxWidth;        

        /// <summary>
        /// Space between rows
        /// </summary>
        public int SpaceBetweenRows; 

        /// <summary>
        /// Space between columns
        /// </summary>
        public int SpaceBetweenColumns;

        /// <summary>
        /// Number of boxes in a column
        /// </summary>
        public int ColumnCount;

        /// <summary>
        /// Number of boxes in a row
        /// </summary>
        public int RowCount;

        /// <summary>
        /// Colors that are needed for calibration by each tile
        /// </summary>
        public List<BoxColorData> ColorDatas;
    }
}
