/*
 * Response sub-block carrying two raw ushort voltage readings next to the status and info kept by
 * ResponseSubBlock; SubBlockType always reports EmBackupBatteryChargeTestResponse.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class EmBackupBatteryChargeTestResponse : ResponseSubBlock
    {
        private ushort initialVoltage;
        private ushort resultVoltage;

        public EmBackupBatteryChargeTestResponse()
        {
        }

        public EmBackupBatteryChargeTestResponse(int status, int info) : base(status, info)
        {
        }

        /// <summary>
        /// The base stores status and info first; the voltages then go through the property
        /// setters, which store them unchanged with no range check. The two-argument form leaves
        /// both voltages at 0.
        /// </summary>
        public EmBackupBatteryChargeTestResponse(int status, int info, ushort initialVoltage, ushort resultVoltage) : base(status, info)
        {
            this.InitialVoltage = initialVoltage;
            this.ResultVoltage = resultVoltage;
        }

        /// <summary>
        /// Constant tag that identifies this sub-block kind, whatever the field values are.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.EmBackupBatteryChargeTestResponse;
            }
        }

        public ushort InitialVoltage
        {
            get
            {
                return this.initialVoltage;
            }
            set
            {
                this.initialVoltage = value;
            }
        }

        public ushort ResultVoltage
        {
            get
            {
                return this.resultVoltage;
            }
            set
            {
                this.resultVoltage = value;
            }
        }

        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }
    }
}
