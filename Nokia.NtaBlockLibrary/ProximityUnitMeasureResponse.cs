/*
 * Response sub-block for a proximity unit measurement that adds one raw 16-bit sensor status word
 * to the status and info held by ResponseSubBlock.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class ProximityUnitMeasureResponse : ResponseSubBlock
    {
        /// <summary>
        /// Raw value as received; this class gives it no meaning, and it is 0 after the two shorter
        /// constructors.
        /// </summary>
        private ushort sensorStatus;

        public ProximityUnitMeasureResponse() : base() { }
        public ProximityUnitMeasureResponse(int status, int info) : base(status, info) { }
        public ProximityUnitMeasureResponse(int status, int info, ushort sensorStatus) 
            : base(status, info)
        {
            this.SensorStatus = sensorStatus;
        }
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.ProximityUnitMeasureResponse;
            }
        }
        public ushort SensorStatus
        {
            get
            {
                return sensorStatus;
            }
            set
            {
                sensorStatus = value;
            }
        }
        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
