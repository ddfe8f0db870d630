using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response from the SC to the test tool, sends gravity values corresponding to x, y, and z axis.
    /// </summary>
    public sealed class AccelerometerUnitMeasureResponse : ResponseSubBlock
    {
        /// <summary>
        /// Signed, so each axis can report a negative reading. No scaling is applied in this class.
        /// </summary>
        private int gravityX;
        private int gravityY;
        private int gravityZ;

        /// <summary>
        /// For XML Serialization only
        /// </summary>
        public AccelerometerUnitMeasureResponse()
        {
        }

        /// <summary>
        /// Short Constructor, status and info only
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public AccelerometerUnitMeasureResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Status and info go to the response base. The three axis readings are stored unchanged,
        /// with no range checks.
        /// </summary>
        public AccelerometerUnitMeasureResponse(int status, int info, int gravityX, int gravityY, int gravityZ)
            : base(status, info)
        {
            GravityX = gravityX;
            GravityY = gravityY;
            GravityZ = gravityZ;
        }

        //Overriden parent functions
        public override SubBlockType SubBlockType
        {
            // Fixed tag for this class, whatever the readings are.
            get { return SubBlockType.AccelerometerUnitMeasureResponse; }
        }

        /// <summary>
        /// X Axis
        /// </summary>
        public int GravityX
        {
            get { return gravityX; }
            set { gravityX = value; }
        }

        /// <summary>
        /// Y Axis
        /// </summary>
        public int GravityY
        {
            get { return gravityY; }
            set { gravityY = value; }
        }

        /// <summary>
        /// Z Axis
        /// </summary>
        public int GravityZ
        {
            get { return gravityZ; }
            set { gravityZ = value; }
        }
    }
}
