namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// Device state enumeration.
    /// </summary>
    public enum DeviceMode : int
    {
        /// <summary>
        /// Power off mode
        /// </summary>
        PowerOff = 0,

        /// <summary>
        /// Normal mode
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Test mode
        /// </summary>
        Test = 4,

        /// <summary>
        /// Local mode
        /// </summary>
        Local = 5,

        /// <summary>
        /// Test Server shutdown mode
        /// </summary>
        TestServerShutDown = 6,

        /// <summary>
        /// Finui readiness mode
        /// </summary>
        FinuiReadiness = 7,

        /// <summary>
        /// RF inactive mode
        /// </summary>
        RfInactive = 10,

        /// <summary>
        /// Flash mode
        /// </summary>
        Flash = 20,

        /// <summary>
        /// Mode transition ongoing mode
        /// </summary>
        ModeTransitionOngoing = 255
    }

    /// <summary>
    /// CallStatus values run 0 to 4. A default or uninitialised CallStatus reads as
    /// TestCallUnknown, because the enum's default value is 0.
    /// </summary>
    public enum CallStatus : int
    {
        TestCallUnknown = 0,
        TestCallInactive = 1,
        TestCallIncoming = 2,
        TestCallConnecting = 3,
        TestCallActive = 4
     }

    /// <summary>
    /// The values are not contiguous: 1, 2, then 15. Casting any other int to Operator gives an
    /// unnamed value, not an error.
    /// </summary>
    public enum Operator : int
    {
        /// <summary>
        /// Production tester / URT
        /// </summary>
        ProductionTester = 1,

        /// <summary>
        /// Nokia test network
        /// </summary>
        NokiaTestNetwork = 2,

        /// <summary>
        /// SIM card selection
        /// </summary>
        SimCardSelection = 15
    }

    public enum NetworkRfMode : int
    {
        /// <summary>
        /// These values equal the high byte of the matching NetworkBandInfo block. For example, Lte
        /// = 4 and the LTE bands start at 0x400.
        /// </summary>
        Gsm    = 1, 
        Wcdman = 2,
        Tdscdma= 3,
        Lte    = 4,
        Cdma2K = 5
    }

    /// <summary>
    /// Each radio technology owns one 0x100 block, and its high byte matches NetworkRfMode. A
    /// member without an explicit value is the previous member plus one. Inserting a member between
    /// two explicit values shifts every later member up to the next explicit one.
    /// </summary>
    public enum NetworkBandInfo : int
    {
        /// <summary>
        /// Each Undefined member takes the last value of its block (0x1FF). The members counting up
        /// from the block start stay below it.
        /// </summary>
        Gsm850 = 0x100,             GsmUndefined = 0x1FF,
        Gsm900 = 0x101,
        /// <summary>
        /// This member has no explicit value, so it continues from Gsm900: Gsm1800 is 0x102 and
        /// Gsm1900 is 0x103.
        /// </summary>
        Gsm1800,
        Gsm1900,
        Wcdma1 = 0x200,             WcdmaUndefined = 0x2FF,
        Wcdma2 = 0x201,
        Wcdma3,
        Wcdma4,
        Wcdma5,
        Wcdma6,
        Wcdma7,
        Wcdma8,
        Wcdma9,
        Wcdma10,
        Wcdma11,
        Wcdma12,
        Wcdma13,
        Wcdma14,
        Wcdma15,
        Wcdma16,
        Wcdma17,
        Wcdma18,
        Wcdma19,
        Wcdma20,
        Wcdma21,
        Wcdma22,
        /// <summary>
        /// Wcdma22 above resolves to 0x216. This explicit value leaves 0x217 unassigned.
        /// </summary>
        Wcdma25 = 0x218,
        Tdscdma1 = 0x300,           TdscdmaUndefined = 0x3FF,
        Tdscdma2 = 0x301,
        Tdscdma3,
        Tdscdma4,
        Tdscdma5,
        Tdscdma6,
        Lte1 = 0x400,               LteUndefined = 0x4FF,
        Lte2 = 0x401,
        Lte3,
        Lte4,
        Lte5,
        Lte6,
        Lte7,
        Lte8,
        Lte9,
        Lte10,
        Lte11,
        Lte12,
        Lte13,
        Lte14,
        /// <summary>
        /// Lte14 above resolves to 0x40E. This explicit value restarts the count at 0x410, so 0x40F
        /// is unused.
        /// </summary>
        Lte17 = 0x410,
        Lte18,
        Lte19,
        Lte20,
        Lte21,
        Lte33 = 0x420,
        Lte34,
        Lte35,
        Lte36,
        Lte37,
        Lte38,
        Lte39,
        Lte40,
        Cdma2K0 = 0x500,            Cdma2KUndefined = 0x5FF,
        Cdma2K1 = 0x501,
        Cdma2K2,
        Cdma2K3,
        Cdma2K4,
        Cdma2K5,
        Cdma2K6,
        Cdma2K7,
        Cdma2K8,
        Cdma2K9,
        Cdma2K10,
        /// <summary>
        /// Cdma2K10 above resolves to 0x50A. This member jumps to 0x511, so the band number is not
        /// the low byte here.
        /// </summary>
        Cdma2K11 = 0x511,
        Cdma2K12,
        Cdma2K13,
        Cdma2K14,
        Cdma2K15,
        Cdma2K16,
        Cdma2K17,
        Cdma2K18,
        Cdma2K19,
        Cdma2K20 = 0x520,
        Cdma2K21
    }

    /// <summary>
    /// Each member is a single bit, so masks combine and test with bitwise AND. The attribute only
    /// silences the analysis rule that asks for a Flags attribute.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    internal enum BootUpIdentifiers : int
    {
        RF = 0x1,
        WLAN = 0x2,
        BT = 0x4,
        FM = 0x8,
        GPS = 0x10
    }

    /// <summary>
    /// Trace log revisions
    /// </summary>
    public enum TraceLogRevision : int
    {
        /// <summary>
        /// Current
        /// </summary>
        Current = 0,
        /// <summary>
        /// Previous
        /// </summary>
        Previous = 1
    }

    /// <summary>
    /// Trace log types
    /// </summary>
    public enum TraceLogType : int
    {
        /// <summary>
        /// Test Server log
        /// </summary>
        TestServer = 0,
        /// <summary>
        /// Label log
        /// </summary>
        Label = 1,
        /// <summary>
        /// OAT Trace
        /// </summary>
        Oat = 2,
        /// <summary>
        /// Sec Driver log
        /// </summary>
        SecDriver = 3,
        /// <summary>
        /// Touch Driver log
        /// </summary>
        TouchDriver = 4
    }
}
