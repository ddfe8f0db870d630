using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.IsiAdaptation.DataModel.Fields;
using Nokia.IsiAdaptation.DataModel.Frames;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Encodes a GSM RX AFC calibration request with exactly one point, so the output is always 20
    /// bytes.
    /// </summary>
    public class GsmRxAfcRequestConversion : INta2SubblockConverter
    {
        /*
        RX AFC Calibration Request
        --------------------------
        Field Name  | Size in Bytes | Value/Description
        ----------- | ------------- | -----------------------------------------------------------------
        SB-ID       | 2             | SB_GSM_RX_AFC_CALIB_REQ
        Len         | 2             | subblock length
        Reserved    | 2             | Must be set to zero
        NPoints     | 1             | must be set to 1
        Filler      | 3             | Must be set to zero
        Point       | 12            | Valid values for Time are:
                    |               | 204–8606 bits
                    |               | Valid values for RFBand are:
                    |               | 85 = RF_BAND_CELLULAR
                    |               | Valid values for Channel are:
                    |               | 0–124 (RFBand = 85), range for other values not known atm
                    |               | Valid values for RFSignalPath are:
                    |               | 104 = SIG_RF_RXTXMAINANT
        */
        //trace source
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var methodBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            var rxAfc = (GsmRXAfcCalibRequest)subblock;
            //subblock length = SB-ID(2) + T(2) + R(2) + NP(1) + F(3) + NP(12)
            var length = (ushort)20;
            // The 8-byte header plus one 12-byte point gives 20.
            var isiBytes = new byte[length];
            isiBytes[0] = HelperFunctions.MsOfWord((ushort)GsmSubBlockSpecificId.SB_GSM_RX_AFC_CALIB_REQ);
            isiBytes[1] = HelperFunctions.LsOfWord((ushort)GsmSubBlockSpecificId.SB_GSM_RX_AFC_CALIB_REQ);
            isiBytes[2] = HelperFunctions.MsOfWord(length);
            isiBytes[3] = HelperFunctions.LsOfWord(length);
            //filler
            isiBytes[4] = 0;
            isiBytes[5] = 0;
            //Points must be set to 1
            isiBytes[6] = HelperFunctions.MsOfWord(0x0001);
            isiBytes[7] = HelperFunctions.LsOfWord(0x0001);
            int i = 8;
            //time
            isiBytes[i++] = HelperFunctions.HiByteOfDWord(rxAfc.Point.Time);
            isiBytes[i++] = HelperFunctions.HMidByteOfDWord(rxAfc.Point.Time);
            isiBytes[i++] = HelperFunctions.LMidByteOfDWord(rxAfc.Point.Time);
            isiBytes[i++] = HelperFunctions.LoByteOfDWord(rxAfc.Point.Time);
            //rfBand
            isiBytes[i++] = HelperFunctions.MsOfWord((ushort)rxAfc.Point.RFBand);
            isiBytes[i++] = HelperFunctions.LsOfWord((ushort)rxAfc.Point.RFBand);
            //channel
            var word = Convert.ToUInt16(rxAfc.Point.Channel);
            isiBytes[i++] = HelperFunctions.MsOfWord(word);
            isiBytes[i++] = HelperFunctions.LsOfWord(word);
            //rfPath
            isiBytes[i++] = HelperFunctions.MsOfWord((ushort)rxAfc.Point.RFSignalPath);
            isiBytes[i++] = HelperFunctions.LsOfWord((ushort)rxAfc.Point.RFSignalPath);
            //level
            isiBytes[i++] = HelperFunctions.MsOfWord(rxAfc.Point.Level);
            // This is the last byte, index 19, so no increment follows.
            isiBytes[i] = HelperFunctions.LsOfWord(rxAfc.Point.Level);

            return isiBytes;
        }
    }
}
