/*
 * Carries the readings returned for an ADC raw measurement request as a list of EmAdcReading, with
 * NumMeasurements derived from that list rather than stored.
 */
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    //#- TestNTAAdcRawMeasureService_P_r03_v01.docx_r03_v01

    /// <summary>
    /// adc readings in the response 
    /// </summary>
    public sealed class EmAdcRawMeasureResponse : ResponseSubBlock
    {
        #region Data Members
        private List<EmAdcReading> adcReadings = new List<EmAdcReading>();

        #endregion

        #region Construction

        public EmAdcRawMeasureResponse()
        {
        }

        public EmAdcRawMeasureResponse(List<EmAdcReading> adcReadings)
        {
            // Keeps the caller's list by reference, so readings added to it later are counted too.
            this.adcReadings = adcReadings;
        }

        public EmAdcRawMeasureResponse(int status, int info) :
            base(status, info)
        {
        }
        #endregion

        #region Public Properties
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.EmAdcRawMeasureResponse; }
        }

        public List<EmAdcReading> AdcReadings
        {
            get { return this.adcReadings; }
            set { this.adcReadings = value; }
        }

        public ushort NumMeasurements
        {
            // Counted on each read, so it always matches the list: three readings give 3. A null
            // list assigned through AdcReadings makes this getter throw NullReferenceException.
            get { return (ushort)adcReadings.Count; }
        }

        public override object Clone()
        {
            throw new NtaBlockException("Not yet implemented");
        }

        #endregion
    }
}
