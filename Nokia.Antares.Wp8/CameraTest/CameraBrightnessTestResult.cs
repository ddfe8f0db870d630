/*
 * Holds integer results of a camera brightness test: total pixel count, exposure time, and high
 * and low average brightness, each settable only inside this assembly and its friends.
 */
namespace Nokia.Antares.Wp8.CameraTest
{
    public class CameraBrightnessTestResult
    {
        public int TotalPixels
        {
            get; 
            internal set;
        }

        public int ExposureTime
        {
            get; 
            internal set;
        }

        public int AverageBrightnessHigh
        {
            get; 
            internal set;
        }

        public int AverageBrightnessLow
        {
            get; 
            internal set;
        }
    }
}
