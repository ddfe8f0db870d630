using System;
//Filename: GsmMeasurement.cs

namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    /// <summary>
    /// GSM specific Ext option.
    /// </summary>
    public abstract class GsmMeasurement : InstrumentExtension
    {
        /// <summary>
        /// TimeSlots to measure.
        /// Ex;
        ///    Array = {"0","2","4","5"}
        /// </summary>
        public string[] FrameTimeSlots
        {
            // Slot numbers are kept as strings and never parsed here. Null means no slots are set.
            get { return frameTimeSlots; }
            set { frameTimeSlots = value; }
        }
        private string[] frameTimeSlots;


        public override InstrumentExtensionType InstrumentExtentionType
        {
            // Reports Route as the extension type. Subclasses inherit this unless they override
            // it.
            get { return InstrumentExtensionType.Route; }
        }
    }
}
