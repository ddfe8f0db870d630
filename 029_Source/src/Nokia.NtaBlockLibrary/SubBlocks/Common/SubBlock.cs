using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Base class of all request and response sub blocks of a block sequence.
    /// Every concrete sub block is listed with XmlInclude, so that sequences can be saved and loaded as XML.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    [XmlInclude(typeof(AccelerometerCalibrateResponse))]
    [XmlInclude(typeof(AccelerometerRawMeasureRequest))]
    [XmlInclude(typeof(AccelerometerRawMeasureResponse))]
    [XmlInclude(typeof(AccelerometerUnitMeasureRequest))]
    [XmlInclude(typeof(AccelerometerUnitMeasureResponse))]
    [XmlInclude(typeof(ALSCalibrateRequest))]
    [XmlInclude(typeof(ALSCalibrateResponse))]
    [XmlInclude(typeof(ALSRawMeasurementRequest))]
    [XmlInclude(typeof(ALSRawMeasurementResponse))]
    [XmlInclude(typeof(ALSUnitMeasurementRequest))]
    [XmlInclude(typeof(ALSUnitMeasurementResponse))]
    [XmlInclude(typeof(ALSWaitRequest))]
    [XmlInclude(typeof(ALSWaitResponse))]
    [XmlInclude(typeof(ArbTXResponse))]
    [XmlInclude(typeof(AudioMultipleMicMeasureRequest))]
    [XmlInclude(typeof(AudioMultipleMicMeasureResponse))]
    [XmlInclude(typeof(AudioPlayResponse))]
    [XmlInclude(typeof(AudioRecordResponse))]
    [XmlInclude(typeof(AudioRXTriggerRequest))]
    [XmlInclude(typeof(AudioSignalExternalLoopRequest))]
    [XmlInclude(typeof(AudioSignalExternalLoopResponse))]
    [XmlInclude(typeof(AudioSignalGenerateResponse))]
    [XmlInclude(typeof(AudioSignalLoopRequest))]
    [XmlInclude(typeof(AudioSignalLoopResponse))]
    [XmlInclude(typeof(AudioSignalMeasureRequest))]
    [XmlInclude(typeof(AudioSignalMeasureResponse))]
    [XmlInclude(typeof(BarometerCalibrateRequest))]
    [XmlInclude(typeof(BarometerCalibrateResponse))]
    [XmlInclude(typeof(BarometerRawMeasurementResponse))]
    [XmlInclude(typeof(BarometerUnitMeasurementRequest))]
    [XmlInclude(typeof(BTTXDacRequest))]
    [XmlInclude(typeof(BTTXDacResponse))]
    [XmlInclude(typeof(CallRequest))]
    [XmlInclude(typeof(Cdma2kRXAlignRequest))]
    [XmlInclude(typeof(Cdma2kRXAlignResponse))]
    [XmlInclude(typeof(Cdma2kRXFerResponse))]
    [XmlInclude(typeof(Cdma2kRXGainCalibRequest))]
    [XmlInclude(typeof(Cdma2kRXGainCalibResponse))]
    [XmlInclude(typeof(Cdma2kRXIQRequest))]
    [XmlInclude(typeof(Cdma2kRXIQResponse))]
    [XmlInclude(typeof(Cdma2kRXRssiResponse))]
    [XmlInclude(typeof(Cdma2kRXSnrRequest))]
    [XmlInclude(typeof(Cdma2kRXSyncRequest))]
    [XmlInclude(typeof(Cdma2kRXWaitRequest))]
    [XmlInclude(typeof(Cdma2kRXWaitV2Request))]
    [XmlInclude(typeof(Cdma2kRXWaitV2Response))]
    [XmlInclude(typeof(Cdma2kTXAlignRequest))]
    [XmlInclude(typeof(Cdma2kTXAlignResponse))]
    [XmlInclude(typeof(Cdma2kTXDacRequest))]
    [XmlInclude(typeof(Cdma2kTXDacResponse))]
    [XmlInclude(typeof(Cdma2kTXDbmRequest))]
    [XmlInclude(typeof(Cdma2kTXDbmResponse))]
    [XmlInclude(typeof(CdmaCallRequest))]
    [XmlInclude(typeof(EmAdcRawMeasureRequest))]
    [XmlInclude(typeof(EmAdcRawMeasureResponse))]
    [XmlInclude(typeof(EmBackupBatteryChargeTestRequest))]
    [XmlInclude(typeof(EmBackupBatteryChargeTestResponse))]
    [XmlInclude(typeof(EmBackupBatteryDischargeTestRequest))]
    [XmlInclude(typeof(EmBackupBatteryDischargeTestResponse))]
    [XmlInclude(typeof(EndCallRequest))]
    [XmlInclude(typeof(EndCallResponse))]
    [XmlInclude(typeof(FMRadioRXAudioLoopRequest))]
    [XmlInclude(typeof(FMRadioRXAudioLoopResponse))]
    [XmlInclude(typeof(FMRadioRXAudioMeasureResponse))]
    [XmlInclude(typeof(FMRadioRXRFTriggerRequest))]
    [XmlInclude(typeof(FMRadioRXRFTriggerResponse))]
    [XmlInclude(typeof(FMRadioRXRssiRequest))]
    [XmlInclude(typeof(FMRadioRXRssiResponse))]
    [XmlInclude(typeof(FMRadioTXDacRequest))]
    [XmlInclude(typeof(FTCAdjustRequest))]
    [XmlInclude(typeof(FTCAdjustResponse))]
    [XmlInclude(typeof(GpsRXCnoRequest))]
    [XmlInclude(typeof(GpsRXCnoResponse))]
    [XmlInclude(typeof(GpsRXTriggerRequest))]
    [XmlInclude(typeof(GpsRXTriggerResponse))]
    [XmlInclude(typeof(GsmCallRequest))]
    [XmlInclude(typeof(GsmRXAfcCalibRequest))]
    [XmlInclude(typeof(GsmRXAfcCalibResponse))]
    [XmlInclude(typeof(GsmRXAlignRequest))]
    [XmlInclude(typeof(GsmRXAlignResponse))]
    [XmlInclude(typeof(GsmRXBerRequest))]
    [XmlInclude(typeof(GsmRXFreqCompCalibResponse))]
    [XmlInclude(typeof(GsmRXGainCalibRequest))]
    [XmlInclude(typeof(GsmRXIqRequest))]
    [XmlInclude(typeof(GsmRXIqResponse))]
    [XmlInclude(typeof(GsmRXRssiRequest))]
    [XmlInclude(typeof(GsmRXSnrRequest))]
    [XmlInclude(typeof(GsmRXSyncRequest))]
    [XmlInclude(typeof(GsmRXWaitRequest))]
    [XmlInclude(typeof(GsmRXWaitV2Response))]
    [XmlInclude(typeof(GsmTXAlignRequest))]
    [XmlInclude(typeof(GsmTXAlignResponse))]
    [XmlInclude(typeof(GsmTXDacRequest))]
    [XmlInclude(typeof(GsmTXDacResponse))]
    [XmlInclude(typeof(GsmTXPclResponse))]
    [XmlInclude(typeof(InformationSubBlock))]
    [XmlInclude(typeof(LteCallRequest))]
    [XmlInclude(typeof(LtefddRXAlignRequest))]
    [XmlInclude(typeof(LtefddRXAlignResponse))]
    [XmlInclude(typeof(LtefddRXBlerResponse))]
    [XmlInclude(typeof(LtefddRXGainCalibRequest))]
    [XmlInclude(typeof(LtefddRXGainCalibResponse))]
    [XmlInclude(typeof(LtefddRXIqRequest))]
    [XmlInclude(typeof(LtefddRXIqResponse))]
    [XmlInclude(typeof(LtefddRXRssiRequest))]
    [XmlInclude(typeof(LtefddRXRssiResponse))]
    [XmlInclude(typeof(LtefddRXSnrRequest))]
    [XmlInclude(typeof(LtefddRXSnrResponse))]
    [XmlInclude(typeof(LtefddRXSyncRequest))]
    [XmlInclude(typeof(LtefddRXSyncResponse))]
    [XmlInclude(typeof(LtefddRXWaitRequest))]
    [XmlInclude(typeof(LtefddRXWaitResponse))]
    [XmlInclude(typeof(LtefddRXWaitV2Request))]
    [XmlInclude(typeof(LtefddRXWaitV2Response))]
    [XmlInclude(typeof(LtefddTXAlignRequest))]
    [XmlInclude(typeof(LtefddTXAlignResponse))]
    [XmlInclude(typeof(LtefddTXDacRequest))]
    [XmlInclude(typeof(LtefddTXDacResponse))]
    [XmlInclude(typeof(LtefddTXDbmRequest))]
    [XmlInclude(typeof(LtefddTXDbmResponse))]
    [XmlInclude(typeof(LteRXAlignRequest))]
    [XmlInclude(typeof(LteRXAlignResponse))]
    [XmlInclude(typeof(LteRXGainCalibRequest))]
    [XmlInclude(typeof(LteRXIqRequest))]
    [XmlInclude(typeof(LteRXIqResponse))]
    [XmlInclude(typeof(LteRXRssiRequest))]
    [XmlInclude(typeof(LteRXRssiResponse))]
    [XmlInclude(typeof(LteRXSnrResponse))]
    [XmlInclude(typeof(LteRXSyncRequest))]
    [XmlInclude(typeof(LteRXSyncResponse))]
    [XmlInclude(typeof(LtetddRXAlignRequest))]
    [XmlInclude(typeof(LtetddRXAlignResponse))]
    [XmlInclude(typeof(LtetddRXBlerRequest))]
    [XmlInclude(typeof(LtetddRXBlerResponse))]
    [XmlInclude(typeof(LtetddRXIqRequest))]
    [XmlInclude(typeof(LtetddRXIqResponse))]
    [XmlInclude(typeof(LtetddRXRssiRequest))]
    [XmlInclude(typeof(LtetddRXRssiResponse))]
    [XmlInclude(typeof(LtetddRXWaitRequest))]
    [XmlInclude(typeof(LtetddRXWaitResponse))]
    [XmlInclude(typeof(LtetddTXAlignRequest))]
    [XmlInclude(typeof(LtetddTXAlignResponse))]
    [XmlInclude(typeof(LtetddTXDacRequest))]
    [XmlInclude(typeof(LtetddTXDbmRequest))]
    [XmlInclude(typeof(LteTXAlignRequest))]
    [XmlInclude(typeof(LteTXAlignResponse))]
    [XmlInclude(typeof(LteTXDacRequest))]
    [XmlInclude(typeof(LteTXDbmRequest))]
    [XmlInclude(typeof(LteTXDbmResponse))]
    [XmlInclude(typeof(MobileTVRXBERRequest))]
    [XmlInclude(typeof(MobileTVRXBERResponse))]
    [XmlInclude(typeof(MobileTVRXRssiRequest))]
    [XmlInclude(typeof(MobileTVRXRssiResponse))]
    [XmlInclude(typeof(MobileTVRXTriggerRequest))]
    [XmlInclude(typeof(MobileTVRXTriggerResponse))]
    [XmlInclude(typeof(ProximityCalibrateRequest))]
    [XmlInclude(typeof(ProximityCalibrateResponse))]
    [XmlInclude(typeof(ProximityRawMeasureRequest))]
    [XmlInclude(typeof(ProximityRawMeasureResponse))]
    [XmlInclude(typeof(ProximityUnitMeasureRequest))]
    [XmlInclude(typeof(ProximityUnitMeasureResponse))]
    [XmlInclude(typeof(RfCalibrationValuesLoadRequest))]
    [XmlInclude(typeof(RfCalibrationValuesLoadResponse))]
    [XmlInclude(typeof(RfCalibrationValuesStoreResponse))]
    [XmlInclude(typeof(RfIcReadRequest))]
    [XmlInclude(typeof(RfIcWriteRequest))]
    [XmlInclude(typeof(RfIcWriteResponse))]
    [XmlInclude(typeof(RfInformRequest))]
    [XmlInclude(typeof(RfInformResponse))]
    [XmlInclude(typeof(RfInitRequest))]
    [XmlInclude(typeof(RfInitResponse))]
    [XmlInclude(typeof(RfStopRequest))]
    [XmlInclude(typeof(RfStopResponse))]
    [XmlInclude(typeof(TdScdmaRXAfcCalibRequest))]
    [XmlInclude(typeof(TdScdmaRXAlignRequest))]
    [XmlInclude(typeof(TdScdmaRXAlignResponse))]
    [XmlInclude(typeof(TdScdmaRXBerRequest))]
    [XmlInclude(typeof(TdScdmaRXBerResponse))]
    [XmlInclude(typeof(TdScdmaRXFreqCompCalibRequest))]
    [XmlInclude(typeof(TdScdmaRXGainCalibResponse))]
    [XmlInclude(typeof(TdScdmaRXIqRequest))]
    [XmlInclude(typeof(TdScdmaRXIqResponse))]
    [XmlInclude(typeof(TdScdmaRXRssiRequest))]
    [XmlInclude(typeof(TdScdmaRXRssiResponse))]
    [XmlInclude(typeof(TdScdmaRXSnrRequest))]
    [XmlInclude(typeof(TdScdmaRXSnrResponse))]
    [XmlInclude(typeof(TdScdmaRXSyncRequest))]
    [XmlInclude(typeof(TdScdmaRXSyncResponse))]
    [XmlInclude(typeof(TdScdmaRXWaitResponse))]
    [XmlInclude(typeof(TdScdmaRXWaitV2Request))]
    [XmlInclude(typeof(TdScdmaRXWaitV2Response))]
    [XmlInclude(typeof(TdscdmaTXAlignRequest))]
    [XmlInclude(typeof(TdscdmaTXAlignResponse))]
    [XmlInclude(typeof(TdScdmaTXDacRequest))]
    [XmlInclude(typeof(TdScdmaTXDacResponse))]
    [XmlInclude(typeof(TdScdmaTXDbmRequest))]
    [XmlInclude(typeof(WcdmaCallRequest))]
    [XmlInclude(typeof(WcdmaRXAfcCalibRequest))]
    [XmlInclude(typeof(WcdmaRXAfcCalibResponse))]
    [XmlInclude(typeof(WcdmaRXAlignRequest))]
    [XmlInclude(typeof(WcdmaRXAlignResponse))]
    [XmlInclude(typeof(WcdmaRXBerRequest))]
    [XmlInclude(typeof(WcdmaRXBerResponse))]
    [XmlInclude(typeof(WcdmaRXFreqCompCalibRequest))]
    [XmlInclude(typeof(WcdmaRXFreqCompCalibResponse))]
    [XmlInclude(typeof(WcdmaRXGainCalibRequest))]
    [XmlInclude(typeof(WcdmaRXGainCalibResponse))]
    [XmlInclude(typeof(WcdmaRXIqRequest))]
    [XmlInclude(typeof(WcdmaRXRssiResponse))]
    [XmlInclude(typeof(WcdmaRXSyncRequest))]
    [XmlInclude(typeof(WcdmaRXSyncResponse))]
    [XmlInclude(typeof(WcdmaRXWaitRequest))]
    [XmlInclude(typeof(WcdmaRXWaitResponse))]
    [XmlInclude(typeof(WcdmaRXWaitV2Request))]
    [XmlInclude(typeof(WcdmaRXWaitV2Response))]
    [XmlInclude(typeof(WcdmaTXAlignRequest))]
    [XmlInclude(typeof(WcdmaTXAlignResponse))]
    [XmlInclude(typeof(WcdmaTXDacRequest))]
    [XmlInclude(typeof(WcdmaTXDbmRequest))]
    [XmlInclude(typeof(WcdmaTXDbmResponse))]
    [XmlInclude(typeof(WlanRXRssiRequest))]
    [XmlInclude(typeof(WlanRXRssiResponse))]
    [XmlInclude(typeof(WlanRXTriggerRequest))]
    [XmlInclude(typeof(WlanRXTriggerResponse))]
    [XmlInclude(typeof(WlanTXPowerRequest))]
    [XmlInclude(typeof(WlanTXPowerResponse))]
    public abstract class SubBlock : ICloneable
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        protected SubBlock()
        {
        }

        /// <summary>
        /// Secondary constructor to reconstruct the serialized object.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected SubBlock(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Unique identifier for the sub block type.
        /// </summary>
        public abstract SubBlockType SubBlockType
        {
            get;
        }

        /// <summary>
        /// Creates a copy of the sub block through its XML form.
        /// </summary>
        /// <returns>The copy.</returns>
        public virtual object Clone()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SubBlock));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, this);
            return serializer.Deserialize(new StringReader(writer.ToString()));
        }

        /// <summary>
        /// The base sub block holds no data of its own; the sub classes add theirs.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
