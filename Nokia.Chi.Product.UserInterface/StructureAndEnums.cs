namespace Nokia.Chi.Product.UserInterface
{   
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Available display test patterns for basic display test
    /// </summary>
    public enum DisplayPattern
    {
        /// <summary>
        /// All pixels on (White display) 
        /// </summary>
        AllOn = 0,
        /// <summary>
        /// All pixels off (Black display)
        /// </summary>
        AllOff = 2,
        /// <summary>
        /// RGB display
        /// </summary>
        AllBlue = 26,
        /// <summary>
        /// RGB display
        /// </summary>
        AllGreen = 25,
        /// <summary>
        /// RGB display
        /// </summary>
        AllRed = 24,
        /// <summary>
        /// Crosstalk test pattern display
        /// </summary>
        CrosstalkPattern = 15,
        /// <summary>
        /// black and white lines display
        /// </summary>
        ContrastPattern = 14,
        /// <summary>
        /// black and white chess pattern
        /// </summary>
        ChessPattern = 11,
        /// <summary>
        /// White and black lines switched
        /// </summary>
        InvertedContrastPattern = 112,
        /// <summary>
        /// RGB pattern display
        /// </summary>
        RgbPattern = 27,
        /// <summary>
        /// Names that the Antares display test uses
        /// </summary>
        AllWhite = AllOn, AllBlank = AllOff, AllCrosstalkpattern = CrosstalkPattern, AllContrastpattern = ContrastPattern, InvertedAllContrastpattern = InvertedContrastPattern, AllChesspattern = ChessPattern,
    }

    /// <summary>
    /// Enumeration of keypad event states
    /// </summary>
    public enum KeypadState
    {
        /// <summary>
        /// Enumeration of key pressed state
        /// </summary>
        KeyPressed = 1,
        /// <summary>
        /// Enumeration of key released state
        /// </summary>
        KeyReleased = 2
    }

    /// <summary>
    /// Bitmap values for LED Channels
    /// </summary>
    [CLSCompliant(false)]
    public enum LedChannelBitmap : uint
    {
        /// <summary>
        /// Activate Led Channel 1
        /// </summary>
        Channel1 = 0x00000001,
        /// <summary>
        /// Activate Led Channel 2
        /// </summary>
        Channel2 = 0x00000002,
        /// <summary>
        /// Activate Led Channel 3
        /// </summary>
        Channel3 = 0x00000004,
        /// <summary>
        /// Activate Led Channel 4
        /// </summary>
        Channel4 = 0x00000008,
        /// <summary>
        /// Activate Led Channel 5
        /// </summary>
        Channel5 = 0x00000010,
        /// <summary>
        /// Activate Led Channel 6
        /// </summary>
        Channel6 = 0x00000020,
        /// <summary>
        /// Activate Led Channel 7
        /// </summary>
        Channel7 = 0x00000040,
        /// <summary>
        /// Activate Led Channel 8
        /// </summary>
        Channel8 = 0x00000080,
        /// <summary>
        /// Activate Led Channel 9
        /// </summary>
        Channel9 = 0x00000100,
        /// <summary>
        /// Activate Led Channel 10
        /// </summary>
        Channel10 = 0x00000200,
        /// <summary>
        /// Activate Led Channel 11
        /// </summary>
        Channel11 = 0x00000400,
        /// <summary>
        /// Activate Led Channel 12
        /// </summary>
        Channel12 = 0x00000800,
        /// <summary>
        /// Activate Led Channel 13
        /// </summary>
        Channel13 = 0x00001000,
        /// <summary>
        /// Activate Led Channel 14
        /// </summary>
        Channel14 = 0x00002000,
        /// <summary>
        /// Activate Led Channel 15
        /// </summary>
        Channel15 = 0x00004000,
        /// <summary>
        /// Activate Led Channel 16
        /// </summary>
        Channel16 = 0x00008000,
        /// <summary>
        /// Activate Led Channel 17
        /// </summary>
        Channel17 = 0x00010000,
        /// <summary>
        /// Activate Led Channel 18
        /// </summary>
        Channel18 = 0x00020000,
        /// <summary>
        /// Activate Led Channel 19
        /// </summary>
        Channel19 = 0x00040000,
        /// <summary>
        /// Activate Led Channel 20
        /// </summary>
        Channel20 = 0x00080000,
        /// <summary>
        /// Activate Led Channel 21
        /// </summary>
        Channel21 = 0x00100000,
        /// <summary>
        /// Activate Led Channel 22
        /// </summary>
        Channel22 = 0x00200000,
        /// <summary>
        /// Activate Led Channel 23
        /// </summary>
        Channel23 = 0x00400000,
        /// <summary>
        /// Activate Led Channel 24
        /// </summary>
        Channel24 = 0x00800000,
        /// <summary>
        /// Activate Led Channel 25
        /// </summary>
        Channel25 = 0x01000000,
        /// <summary>
        /// Activate Led Channel 26
        /// </summary>
        Channel26 = 0x02000000,
        /// <summary>
        /// Activate Led Channel 27
        /// </summary>
        Channel27 = 0x04000000,
        /// <summary>
        /// Activate Led Channel 28
        /// </summary>
        Channel28 = 0x08000000,
        /// <summary>
        /// Activate Led Channel 29
        /// </summary>
        Channel29 = 0x10000000,
        /// <summary>
        /// Activate Led Channel 30
        /// </summary>
        Channel30 = 0x20000000,
        /// <summary>
        /// Activate Led Channel 31
        /// </summary>
        Channel31 = 0x40000000,
        /// <summary>
        /// Activate Led Channel 32
        /// </summary>
        Channel32 = 0x80000000,
    }

    /// <summary>
    /// LED Channel Information for one Phone Variant
    /// </summary>
    public struct LedChannels
    {
        /// <summary>
        /// Status
        /// </summary>
        public int Status;
        /// <summary>
        /// the number Of the specified channels
        /// </summary>
        public int LedChannelsAmount;
        /// <summary>
        /// bitmap of the specified channels
        /// </summary>
        [CLSCompliant(false)]
        public uint[] LedChannel;
        /// <summary>
        /// string of the specified channel names
        /// </summary>
        public String[] LedChannelName;     
    }

    /// <summary>
    /// Keypad sequence info struct with an array that contains keyscancodes
    /// and an array that contains associated keystates
    /// </summary>
    public struct KeypadResult
    {
        /// <summary>
        /// Status
        /// </summary>
        public int KeypadResultStatus;
        /// <summary>
        /// An array that contains keyscancodes
        /// </summary>
        public int[] ScanCode;
        /// <summary>
        /// An array that contains KeypadStates
        /// </summary>
        public KeypadState[] State;
    }

    /// <summary>
    /// Touch firmware data.
    /// </summary>
    public struct TouchFwData
    {
        /// <summary>
        /// Test status
        /// </summary>
        public int testStatus;
        /// <summary>
        /// Current firmware version
        /// </summary>
        public String currenVersion;
        /// <summary>
        /// Available firmware version
        /// </summary>
        public String availableVersion;
    } 

    /// <summary>
    /// Proximity sensor Near/Far indications
    /// </summary>
    public enum ProxyState
    {
        /// <summary>
        /// Proximity sensor indicates object near
        /// </summary>
        ProxyNear = 0,
        /// <summary>
        /// Proximity sensor indicates infinite distance
        /// - No object near
        /// </summary>
        ProxyFar = 1
    }

    /// <summary>
    /// Proximity event list.
    /// </summary>
    public struct ProxyEvents
    {
        /// <summary>
        /// Status
        /// </summary>
        public int ResponseStatus;
        /// <summary>
        /// Proximity event list.
        /// </summary>
        public List<int> ProxyState;
    }
}
