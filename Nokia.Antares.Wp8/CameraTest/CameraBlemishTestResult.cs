/*
 * Holds four integer results of a camera blemish test: high and low blemish counts and high and
 * low thresholds, each settable only inside this assembly and its friend assemblies.
 */
namespace Nokia.Antares.Wp8.CameraTest
{
    public class CameraBlemishTestResult
    {
        public int BlemishCountHigh
        {
            get; 
            internal set;
        }
        
        public int BlemishCountLow
        {
            get;
            internal set;
        }
        
        public int TresholdHigh
        {
            get;
            internal set;
        }
        
        public int TresholdLow
        {
            get;
            internal set;
        }
    }
}
