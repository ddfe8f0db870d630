/*
 * Carries the result of a backup battery discharge test: the status and info codes kept by the
 * base class, plus the voltages at the start and end of the test.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    // BBS8 Emulation Response
    public sealed class EmBackupBatteryDischargeTestResponse : ResponseSubBlock
    {
        private ushort initVoltage;
        private ushort resultVoltage;

        public EmBackupBatteryDischargeTestResponse() { }

        /// <summary>
        /// Fills only status and info, leaving both voltages at 0.
        /// </summary>
        public EmBackupBatteryDischargeTestResponse(int status, int info) : base(status, info) { }
        /// <summary>
        /// The initialVoltage argument lands in InitVoltage, and both voltages are stored as given
        /// with no range check.
        /// </summary>
        public EmBackupBatteryDischargeTestResponse(int status, int info, ushort initialVoltage, ushort resultVoltage)
            : base(status, info)
        {
            InitVoltage = initialVoltage;
            ResultVoltage = resultVoltage;

        }
        public override SubBlockType SubBlockType { get { return SubBlockType.EmBackupBatteryDischargeTestResponse; } }

        public ushort InitVoltage { get { return this.initVoltage; } set { initVoltage = value; } }

        public ushort ResultVoltage { get { return this.resultVoltage; } set { resultVoltage = value; } }

        public override Object Clone() { throw new NtaBlockException("Not yet implemented"); }
    }
}
