namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response sub-block carrying a single unit reading; status and info are passed to
    /// ResponseSubBlock.
    /// </summary>
    public sealed class ALSUnitMeasurementResponse : ResponseSubBlock
    {
        #region Variable Declaration

        private uint unitData;

        #endregion
        #region Constructors

        public ALSUnitMeasurementResponse()
        {
        }

        /// <summary>
        /// Status-only form: UnitData stays 0, so check the status before using the reading.
        /// </summary>
        public ALSUnitMeasurementResponse(int status, int info)
            : base(status, info)
        {
        }

        public ALSUnitMeasurementResponse(int status, int info, uint unitData)
            : base(status, info)
        {
            this.UnitData = unitData;
        }
        #endregion
        #region Methods

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.ALSUnitMeasurementResponse; }
        }

        public uint UnitData
        {
            get { return this.unitData; }
            set { this.unitData = value; }
        }
        #endregion
    }
}
