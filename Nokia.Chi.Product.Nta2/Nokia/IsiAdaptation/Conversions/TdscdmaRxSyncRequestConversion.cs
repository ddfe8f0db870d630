using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using System.Linq;
using Nokia.NtaBlockLibrary;
using System.Reflection;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to generate isi message from RX Synchronization Request NTA subblock class.
    /// </summary>
    public class TdscdmaRxSyncRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        /// <summary>
        /// Responsible for convert the RX Synchronization Request NTA subblock class to binary data 
        /// to be sent to UE by using the right format as specified in ISI message.
        /// </summary>
        /// <param name="subblock">RX Synchronization Request NTA subblock class</param>
        /// <returns>Byte array with the converted data included any header and footer which TC needs before send to UE</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // A direct cast: any other subblock type throws InvalidCastException.
            TdScdmaRXSyncRequest synchronizationRequest = (TdScdmaRXSyncRequest)subblock;
            // This is 8 header bytes plus 12 per point; 3 points give 8 + 36 = 44 bytes.
            // NumberOfPoints, not Points.Count(), sets the size, so entries in Points beyond
            // NumberOfPoints are never sent.
            UInt16 ByteLen = (UInt16)(0x08 + 12 * synchronizationRequest.NumberOfPoints);//there are no padding biytes
            Byte[] syncRequest = new Byte[ByteLen];


            //RX_SYNC_REQ = 0x1094
            syncRequest[0x00] = HelperFunctions.MsOfWord(0x1094);
            syncRequest[0x01] = HelperFunctions.LsOfWord(0x1094);

            syncRequest[0x02] = HelperFunctions.MsOfWord(ByteLen);
            syncRequest[0x03] = HelperFunctions.LsOfWord(ByteLen);

            //Sync_timeout
            syncRequest[0x04] = HelperFunctions.MsOfWord(synchronizationRequest.Timeout);
            syncRequest[0x05] = HelperFunctions.LsOfWord(synchronizationRequest.Timeout);

            syncRequest[0x06] = HelperFunctions.MsOfWord(synchronizationRequest.NumberOfPoints);
            syncRequest[0x07] = HelperFunctions.LsOfWord(synchronizationRequest.NumberOfPoints);

            int nOffset = 0x08;
            // Each step must advance nOffset by exactly 12 so the last point ends at ByteLen.
            for (int i = 0; i < synchronizationRequest.NumberOfPoints; i++)
            {
                if (i < synchronizationRequest.Points.Count())
                {
                    //Points.Time
                    syncRequest[nOffset++] = HelperFunctions.HiByteOfDWord(synchronizationRequest.Points[i].Time);
                    syncRequest[nOffset++] = HelperFunctions.HMidByteOfDWord(synchronizationRequest.Points[i].Time);
                    syncRequest[nOffset++] = HelperFunctions.LMidByteOfDWord(synchronizationRequest.Points[i].Time);
                    syncRequest[nOffset++] = HelperFunctions.LoByteOfDWord(synchronizationRequest.Points[i].Time);

                    syncRequest[nOffset++] = HelperFunctions.MsOfWord((UInt16)synchronizationRequest.Points[i].RFBand);
                    syncRequest[nOffset++] = HelperFunctions.LsOfWord((UInt16)synchronizationRequest.Points[i].RFBand);
                    // Convert.ToUInt16 throws instead of truncating when Channel falls outside
                    // 0..65535.
                    UInt16 channel = Convert.ToUInt16(synchronizationRequest.Points[i].Channel);
                    syncRequest[nOffset++] = HelperFunctions.MsOfWord(channel);
                    syncRequest[nOffset++] = HelperFunctions.LsOfWord(channel);
                    syncRequest[nOffset++] = HelperFunctions.MsOfWord((UInt16)synchronizationRequest.Points[i].RFSignalPath);
                    syncRequest[nOffset++] = HelperFunctions.LsOfWord((UInt16)synchronizationRequest.Points[i].RFSignalPath);
                    syncRequest[nOffset++] = HelperFunctions.MsOfWord(synchronizationRequest.Points[i].Level);
                    syncRequest[nOffset++] = HelperFunctions.LsOfWord(synchronizationRequest.Points[i].Level);


                }
                else//no point for this step
                {
                    // The array is already zero; these writes keep the 12-byte stride when Points
                    // has fewer entries than NumberOfPoints.
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                    syncRequest[nOffset++] = 0;
                }
            }
            return syncRequest;
        }

    }
}
