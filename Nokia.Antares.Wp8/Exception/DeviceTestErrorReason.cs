namespace Nokia.Antares.Wp8.Exception
{
    /// <summary>
    /// Device test error reason
    /// </summary>
    [System.Serializable]
    public enum DeviceTestErrorReason
    {
        /// <summary>
        /// The test passed (the device's status 0).
        /// </summary>
        Passed = 0x00,

        /// <summary>
        /// The test succeeded (the device's status 0).
        /// </summary>
        TestSuccessful = Passed,

        /// <summary>
        /// The result FIFO is empty: no more results are available.
        /// </summary>
        ResultFiFoEmpty = NoDataAvailable,

        /// <summary>
        /// Illegal memory address
        /// </summary>    
        IllegalAddress = 0x01,

        /// <summary>
        /// Illegal parameter value
        /// </summary>
        IllegalParameter = 0x02,

        /// <summary>
        /// Another test ongoing
        /// </summary>
        AnotherTestOn = 0x03,

        /// <summary>
        /// Illegal baseband id
        /// </summary>
        IllegalSbId = 0x04,

        /// <summary>
        /// There is no more data available from the test
        /// </summary>
        NoDataAvailable = 0x05,

        /// <summary>
        /// Missing ad conv
        /// </summary>    
        TestMissingAdConv = 0x06,

        /// <summary>
        /// Device HW read failed
        /// </summary>    
        ReadFailed = 0x07,

        /// <summary>
        /// Device HW write failed
        /// </summary>    
        WriteFailed = 0x08,

        /// <summary>
        /// Another test on-going, client can wait to start his test at Running status
        /// </summary>    
        TestIsRunning = 0x09,

        /// <summary>
        /// Test continues
        /// </summary>
        TestContinues = 0x0E,

        /// <summary>
        /// End of test data
        /// </summary>    
        EndOfTestData = 0x0F,

        /// <summary>
        /// Test is not running, client can try to next running test status
        /// </summary>    
        TestIsNotRunning = 0x10,

        /// <summary>
        /// Fast test data read at wrong test state
        /// </summary>
        TestIsInWrongState = 0x14,

        /// <summary>
        /// No activation GSM device (SB4212).
        /// </summary>    
        TestNotActivated = 0x15,

        /// <summary>
        /// Device to test is illegal via DataManager interface
        /// </summary>    
        IllegalDeviceUsed = 0x16,

        /// <summary>
        /// The data access length is illegal
        /// </summary>   
        IllegalAccessLenght = 0x17,

        /// <summary>
        /// Every bit can be Read, None bit can be Write
        /// </summary>    
        IllegalBitmaskUsed = 0x18,

        /// <summary>
        /// Device does not allow 'write' or 'read'
        /// </summary>   
        NoAccess = 0x19,

        /// <summary>
        /// Accessory device not configured on the (presently) multimode product
        /// </summary>
        FeatureNotConfigured = 0x1A,

        /// <summary>
        /// General test failure
        /// </summary>   
        TestFail = 0x40,

        /// <summary>
        /// Invalid display switch id used
        /// </summary>
        InvalidSwichIdUsed = 0x42,

        /// <summary>
        /// Display test not ready
        /// </summary>   
        TestNotReady = 0x43,

        /// <summary>
        /// Invalid test command  
        /// </summary>   
        InvalidTestCommand = 0x44,

        /// <summary>
        /// The APM display is in invalid mode (EnumTestError.EDeviceStatus)
        /// </summary>   
        DeviceInInvalidMode = 0x53,

        /// <summary>
        /// Test not supported
        /// </summary>
        TestNotSupported = 0x5E,

        /// <summary>
        /// Test was already started
        /// </summary>
        TestStarted = 0x5F,

        /// <summary>
        /// Test pattern value not allowd (the value cannot be 0xFF)
        /// </summary>
        InvalidTestPatternUsed = 0x59,

        /// <summary>
        /// Related to data buffering: Device has invalid state (test not enabled)
        /// </summary>
        InvalidState = 0x5A,

        /// <summary>
        /// Test was cancelled
        /// </summary>
        TestCancelled = 0x60,

        /// <summary>
        /// Action is not valid
        /// </summary>
        WrongAction = 0x3D,

        /// <summary>
        /// Test data not yet started
        /// </summary>
        TestNotStarted = 0x62,

        /// <summary>
        /// Test data has already been started and only one instance can use it at a time
        /// </summary>
        TestAlreadyStarted = 0x63,

        /// <summary>
        /// Test data buffer over flow
        /// </summary>
        BufferOverflow = 0x64
    }
}
