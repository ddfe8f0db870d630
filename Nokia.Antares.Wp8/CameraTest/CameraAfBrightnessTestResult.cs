/*
 * Holds six integer results of a camera Af brightness test: a high brightness, a low brightness
 * and a vignetting value for each of the infinity and macro positions.
 */
namespace Nokia.Antares.Wp8.CameraTest
{
    public class CameraAfBrightnessTestResult
    {
        public int InfinityBrightnessHigh
        {
            get; 
            // The setter is internal, so outside this assembly and its friend test assemblies the
            // values are read-only.
            internal set;
        }
        
        public int InfinityBrightnessLow
        {
            get;
            internal set;
        }
        
        public int InfinityVignetting
        {
            get;
            internal set;
        }
        
        public int MacroBrightnessHigh
        {
            get;
            internal set;
        }
        
        public int MacroBrightnessLow
        {
            get;
            internal set;
        }
        
        public int MacroVignetting
        {
            get;
            internal set;
        }
    }
}
