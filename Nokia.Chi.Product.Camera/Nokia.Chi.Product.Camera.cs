/*
 * Declares the contract for driving a camera under test, plus the values it uses. The IChiCamera
 * interface adds two timeout properties and picture, flash, test and shutdown operations to the
 * IInitializable and IReleasable contracts. Two enums give a camera id and sensor test options. A
 * struct holds the integer result fields that ReadTestResult returns.
 */
using System;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi.Connectivity;


namespace Nokia.Chi.Product.Camera
{
    #region Interface Definition
    /// <summary>
    /// Implementers must also carry the members of IInitializable and IReleasable. The operations
    /// take plain ints for camera id and config, not the enums below.
    /// </summary>
    public interface IChiCamera : IInitializable, IReleasable
    {
        long ConfigureTimeout { get; set; }
        TimeSpan ResponseTimeout { get; set; }

        long SnapPicture(int cameraId, bool flash, string filePath, string fileName);
        long FetchPicture(string filePath, string fileName);
        CameraResult ReadTestResult(int cameraId);
        int RunTest(int cameraId, int cameraConfig);
        int FlashlightFlash();
        int CameraShutdown();
    }
    #endregion

    /// <summary>
    /// The interface methods take an int cameraId, so callers cast. For example,
    /// (int)CameraId.MainCamera gives 0.
    /// </summary>
    public enum CameraId
    {
        MainCamera = 0
    }

    /// <summary>
    /// Each member is a distinct power of two, so members can be OR-ed together without overlap.
    /// For example, DefectivePixelTest | BrightnessTest gives 0x0005. The enum has no [Flags]
    /// attribute, so ToString on a combination prints the number, not the member names.
    /// </summary>
    public enum SensorConfig
    {
        DefectivePixelTest = 0x0001,
        CoupletTest = 0x0002,
        BrightnessTest = 0x0004,
        VignettingTest = 0x0008,
        ShutterTest = 0x0010,
        NdFilterTest = 0x0020,
        AfBrightnessTest = 0x0040,
        IrisTest = 0x0080,
        BlemishTest = 0x0100,
        HotPixelTest = 0x0200
    }

    /// <summary>
    /// This is a value type, so a copy duplicates every int field but shares the same IrisAperture
    /// array. In a default instance, IrisAperture is null.
    /// </summary>
    public struct CameraResult
    {
        public int TestResultStatus;
        public int CameraId;
        public int TotalPixels;
        public int Vignetting;
        public int ExposureTime;
        public int AnalogGain;
        public int AverageBrightnessLow;
        public int AverageBrightnessHigh;
        public int MinorCoupletCentre;
        public int MinorCoupletBorder;
        public int MajorCoupletCentre;
        public int MajorCoupletBorder;
        public int GreenRedDeadPixels;
        public int GreenBlueDeadPixels;
        public int RedDeadPixels;
        public int BlueDeadPixels;
        public int GreenRedWeakPixels;
        public int GreenBlueWeakPixels;
        public int RedWeakPixels;
        public int BlueWeakPixels;
        public int DigitalGain;
        public int NdFilterBrightnessLow;
        public int NdFilterBrightnessHigh;
        public int ShutterBrightnessLow;
        public int ShutterBrightnessHigh;
        public int InfinityVignetting;
        public int InfinityBrightnessLow;
        public int InfinityBrightnessHigh;
        public int MacroVignetting;
        public int MacroBrightnessLow;
        public int MacroBrightnessHigh;
        public int[] IrisAperture;
        public int BlemishCountLow;
        public int BlemishCountHigh;
        public int TresholdLow;
        public int TresholdHigh;
        public int HotPixelExposureTime;
        public int HotPixelAnalogGain;
        public int HotPixelDeadPixels;
        public int HotPixelWeakPixels;
        public int HotPixelAveraBrightnessLow;
        public int HotPixelAverageBrightnessHigh;
        public int HotPixelMinorCoupletCentre;
        public int HotPixelMinorCoupletBorder;
        public int HotPixelMajorCoupletCentre;
        public int HotPixelMajorCoupletBorder;
    }
}
