/*
 * Builds two process-wide lookup tables that route RF test traffic to converter objects. The first
 * maps each request SubBlockType to an INta2SubblockConverter. The second maps an integer response
 * message identifier from CoreMessages to an INta2ResponseSubblockConverter. The static
 * constructor fills both tables once, and the runtime runs it before the first access to either
 * field, so readers never see them half built. After that the class has no further logic: other
 * code picks a converter by key, and each converter object created here is shared by every lookup
 * for its key.
 */
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
	/// <summary>
	/// The class has no instance fields or instance methods. It only carries the two static tables,
	/// so creating an instance gives nothing beyond what the class name already reaches.
	/// </summary>
	public class ChiNta2RfConversions
	{
		/// <summary>
		/// This is the request converter table, keyed by SubBlockType. The readonly modifier only
		/// stops the field from being reassigned, not the dictionary from being changed. An Add,
		/// Remove or indexer write from any caller therefore changes the converter every later
		/// lookup in the process receives. Looking up a type that is not registered below fails:
		/// the indexer throws KeyNotFoundException, while TryGetValue returns false and a null
		/// converter.
		/// </summary>
		public static readonly Dictionary<SubBlockType, INta2SubblockConverter> s_INta2RfSubblockConverterConverters =
			new Dictionary<SubBlockType, INta2SubblockConverter>();

		/// <summary>
		/// This is the response converter table. It is keyed by a plain int, not by SubBlockType,
		/// so response lookups use the numeric value of a CoreMessages constant. A SubBlockType
		/// would need an explicit cast, and it would only find an entry if its underlying number
		/// equalled one of the registered constants. The same readonly caveat applies: the contents
		/// stay mutable for any caller.
		/// </summary>
		public static readonly Dictionary<int, INta2ResponseSubblockConverter> s_INta2RfResponseSubblocConverters =
			new Dictionary<int, INta2ResponseSubblockConverter>();

		/// <summary>
		/// The runtime runs this once per application domain, before the first access to any static
		/// member, and only once even when several threads touch the class at the same moment.
		/// Dictionary.Add throws ArgumentException when a key is already present, so a repeated key
		/// in either table stops the constructor partway. That surfaces as
		/// TypeInitializationException on every later access, leaving both tables unusable for the
		/// rest of the process.
		/// </summary>
		static ChiNta2RfConversions()
		{
			// The core RF operations come first: IC read, init, stop, calibration load,
			// calibration store, IC write and inform. Each Add creates exactly one converter
			// instance, which is kept for the life of the process. Any fields a converter holds
			// are therefore seen by every caller that looks it up, including callers on other
			// threads.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfIcReadRequest,
																						new RficReadRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfInitRequest,
																						new RfInitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfStopRequest,
																						new RfStopRequestConversion());
			// Calibration load and calibration store are separate keys with separate converter
			// classes. A change to how one is converted does not touch the other.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfCalibrationValuesLoadRequest,
																						 new RfCalibrationValuesLoadRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfCalibrationValuesStoreRequest,
																						 new RfCalibrationValuesStoreRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfIcWriteRequest,
																						 new RficWriteRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.RfInformRequest,
																						 new RfInformRequestConversion());

			// The ARB transmit request sits on its own, outside any per-technology group. Like
			// every other entry, it is found only through its exact SubBlockType value.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.ArbTXRequest,
																			 new ArbTXRequestConversion());

			// WCDMA requests start here and run through the WaitV2 entry. Transmit requests come
			// as Dbm, Dac and Align variants. Receive requests cover RSSI, wait, IQ, align, gain
			// and frequency-compensation calibration, sync, AFC, SNR, BER and WaitV2. Each variant
			// has its own key, so adding a new WCDMA request means adding a new SubBlockType
			// member and one more Add here.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaTXDbmRequest,
																						 new WcdmaTxDbmRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaTXDacRequest,
																						 new WcdmaTxDacRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaTXAlignRequest,
																						 new WcdmaTxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXRssiRequest,
																						 new WcdmaRXRssiRequestConversion());
			// The plain wait request and the WaitV2 request further down are distinct keys mapped
			// to distinct converter classes. A lookup by one never returns the other's converter.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXWaitRequest,
																						 new WcdmaRxWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXIqRequest,
																						 new WcdmaRxIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXAlignRequest,
																						 new WcdmaRxAlingRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXGainCalibRequest,
																						 new WcdmaRxGainCalibRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXFreqCompCalibRequest,
																						 new WcdmaRxFreqCompRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXSyncRequest,
																						 new WcdmaRxSyncRequestConversion());
			// The SubBlockType member here is named AfcCalib, while the converter class name drops
			// the Calib part. The dictionary pairs them only through this Add call; the names
			// themselves are not used for matching.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXAfcCalibRequest,
																						 new WcdmaRxAfcRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXSnrRequest,
																						 new WcdmaRxSnrRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXBerRequest,
																						 new WcdmaRxBerRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.WcdmaRXWaitV2Request,
																						 new WcdmaRxWaitV2RequestConversion());


			// GSM requests follow. Transmit has PCL and DAC variants, with align added further
			// down, and the GSM group has no Dbm transmit key. As a worked lookup, a caller
			// holding SubBlockType.GsmTXPclRequest gets back the single GsmTxPclRequestConversion
			// instance created on the next line.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXRssiRequest,
																						 new GsmRxRssiRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXWaitRequest,
																						 new GsmRxWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXIqRequest,
																						 new GsmRxIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmTXPclRequest,
																						 new GsmTxPclRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmTXDacRequest,
																						 new GsmTxDacRequestConversion());

			// The GSM align, sync, AFC, gain, frequency-compensation, SNR, BER and WaitV2 entries
			// continue the same group. They are split from the first five only by a blank line,
			// which has no effect on the table.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXAlignRequest,
																						 new GsmRxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmTXAlignRequest,
																						 new GsmTxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXSyncRequest,
																						 new GsmRxSyncRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXAfcCalibRequest,
																						 new GsmRxAfcRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXGainCalibRequest,
																						 new GsmRxGainRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXFreqCompCalibRequest,
																						 new GsmRxFreqCompCalibRequestConversion());
			// The SNR request key maps to a converter class whose name says SnrMeas. Lookups go by
			// the key, so the naming difference has no effect on which converter is returned.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXSnrRequest,
																						 new GsmRxSnrMeasRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXBerRequest,
																						 new GsmRxBerRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.GsmRXWaitV2Request,
																						 new GsmRxWaitV2RequestConversion());

			// This LTE group uses the LteRX and LteTX SubBlockType members. These are separate
			// keys from the Ltefdd and Ltetdd groups registered later, so each of the three LTE
			// families resolves to its own converter instances even for the same operation.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXAlignRequest,
																						 new LteRxAlingRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXIqRequest,
																						 new LteRxIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXRssiRequest,
																						 new LteRxRssiRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXWaitRequest,
																						 new LteRxWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteTXAlignRequest,
																						 new LteTxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteTXDbmRequest,
																						 new LteTxDbmRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteTXDacRequest,
																						 new LteTxDacRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXSyncRequest,
																						 new LteRxSyncRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXGainCalibRequest,
																						 new LteRxGainCalibRequestConversion());
			// This is the last of the plain LTE request keys. The group registers RX align, IQ,
			// RSSI, wait, sync, gain calibration and SNR, and TX align, Dbm and DAC.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LteRXSnrRequest,
																						 new LteRxSnrMeasRequestConversion());
			// CDMA2000 requests begin here. Besides the usual RSSI, wait, IQ, Dbm, DAC, align,
			// sync, gain calibration and SNR entries, this group registers a FER request. It has
			// no BER request.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXRssiRequest,
																						 new Cdma2kRxRssiRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXWaitRequest,
																						 new Cdma2kRxWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXIQRequest,
																						 new Cdma2kRxIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kTXDbmRequest,
																						 new Cdma2kTxDbmRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kTXDacRequest,
																						 new Cdma2kTxDacRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXAlignRequest,
																						 new Cdma2kRxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kTXAlignRequest,
																						 new Cdma2kTxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXSyncRequest,
																						 new Cdma2kRxSyncRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXGainCalibRequest,
																						 new Cdma2kRxGainCalibRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXSnrRequest,
																						 new Cdma2kRxSnrMeasRequestConversion());
			// Both the FER and WaitV2 request keys in this group use the RX casing in their
			// converter class names, unlike the Rx casing of the earlier CDMA2000 converters.
			// Lookups depend only on the key and object given to Add.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXFerRequest,
																						 new Cdma2kRXFerRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.Cdma2kRXWaitV2Request,
																						 new Cdma2kRXWaitV2RequestConversion());

			// TD-SCDMA requests follow, with the same set of receive and transmit operations as
			// the WCDMA group. The enum members use the TdScdma casing and the converter classes
			// use Tdscdma; only the pairing made in each Add call matters.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXRssiRequest,
																						 new TdscdmaRxRssiRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXWaitRequest,
																						 new TdscdmaRxWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaTXDbmRequest,
																						 new TdscdmaTxDbmRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaTXDacRequest,
																						 new TdscdmaTxDacRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXAlignRequest,
																						 new TdscdmaRxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXIqRequest,
																						 new TdscdmaRxIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaTXAlignRequest,
																						 new TdscdmaTxAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXSyncRequest,
																						 new TdscdmaRxSyncRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXAfcCalibRequest,
																						 new TdscdmaRxAfcCalibRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXGainCalibRequest,
																						 new TdscdmaRxGainCalibRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXFreqCompCalibRequest,
																						 new TdscdmaRxFreqCompCalibRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXSnrRequest,
																						 new TdscdmaRxSnrMeasRequestConversion());
			// The BER and WaitV2 entries close the TD-SCDMA group. As elsewhere, the WaitV2
			// request maps to its own converter rather than reusing the plain wait converter.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXBerRequest,
																							new TdscdmaRxBerRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.TdScdmaRXWaitV2Request,
																							 new TdscdmaRxWaitV2RequestConversion());

			// LTE FDD requests are registered under the Ltefdd SubBlockType members. This group
			// adds a BLER request and a WaitV2 request, and it has no sync, gain calibration or
			// SNR entries.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddRXRssiRequest,
																							 new LtefddRXRssiRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddRXWaitRequest,
																							 new LtefddRXWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddRXIqRequest,
																							 new LtefddRXIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddRXAlignRequest,
																							 new LtefddRXAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddTXDbmRequest,
																							 new LtefddTXDbmRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddTXDacRequest,
																							 new LtefddTXDacRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddTXAlignRequest,
																							 new LtefddTXAlignRequestConversion());
			// BLER is registered only for the two LTE families that use the Ltefdd and Ltetdd
			// keys. A lookup with any other technology's request type finds no BLER converter.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddRXBlerRequest,
																						new LtefddRXBlerRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtefddRXWaitV2Request,
																						new LtefddRXWaitV2RequestConversion());
			// LTE TDD requests form the last request group, with RX align, IQ, RSSI, wait and
			// BLER, and TX DAC, Dbm and align. This group registers no WaitV2 request key.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddRXAlignRequest,
																						 new LtetddRXAlignRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddRXIqRequest,
																						 new LtetddRXIqRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddRXRssiRequest,
																						 new LtetddRXRssiRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddRXWaitRequest,
																						 new LtetddRXWaitRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddTXDacRequest,
																						 new LtetddTXDacRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddTXDbmRequest,
																						 new LtetddTXDbmRequestConversion());
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddTXAlignRequest,
																						 new LtetddTXAlignRequestConversion());
			// This is the last request registration. From here on the constructor fills only the
			// response table, so every SubBlockType not added above stays absent from the request
			// table.
			s_INta2RfSubblockConverterConverters.Add(SubBlockType.LtetddRXBlerRequest,
																						new LtetddRXBlerRequestConversion());

			//RESPONSES
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4138_RF_READ_RESPONSE,
																						 new RficReadResponseConversion());
			// Response keys are CoreMessages constants read as int values, so two constants that
			// share a number would collide here and make Add throw. The RF core responses mirror
			// the seven core requests registered at the top of the constructor.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4098_RF_INIT_RESPONSE,
																						 new RfInitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4130_RF_STOP_RESPONSE,
																						 new RfStopResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4134_RF_CAL_LOAD_RESPONSE,
																						 new RfCalLoadResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4136_RF_CAL_STORE_RESPONSE,
																						 new RfCalStoreResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4140_RFIC_WRITE_RESPONSE,
																						 new RficWriteResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4142_RF_INFORM_RESPONSE,
																						new RfInformResponseConversion());

			// The ARB transmit response gets its own converter, just as the request side does. The
			// two converters are independent objects stored in different tables.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4156_ARB_TX_RESPONSE,
																						 new ArbTXResponseConversion());

			// WCDMA responses start here. Groups in this table appear in a different order than in
			// the request table, which has no effect, because Dictionary lookups go by key and not
			// by insertion order.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4116_W_TX_DBM_RESPONSE,
																						 new WcdmaTxDbmResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4118_W_TX_DAC_RESPONSE,
																						 new WcdmaTxDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4164_W_TX_ALIGN_RESPONSE,
																						 new WcdmaTxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4110_W_RX_RSSI_RESPONSE,
																						 new WcdmaRxRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4112_W_RX_WAIT_RESPONSE,
																						 new WcdmaRxWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4114_W_RX_IQ_RESPONSE,
																						 new WcdmaRxIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4162_W_RX_ALIGN_RESPONSE,
																						 new WcdmaRxAlingResponseConversion());
			// The sync, AFC, gain calibration, frequency-compensation and SNR responses are
			// registered after the align response and before BER and WaitV2. This order has no
			// effect on lookups.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4257_W_RX_SYNC_RESPONSE,
																						 new WcdmaRxSyncResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4259_W_RX_AFC_RESPONSE,
																						 new WcdmaRxAfcResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4261_W_RX_GAIN_CALIB_RESPONSE,
																						 new WcdmaRxGainCalibResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4263_W_RX_FREQ_COMP_RESPONSE,
																						 new WcdmaRxFreqCompResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4265_W_RX_SNR_RESPONSE,
																						 new WcdmaRxSnrResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4205_W_RX_BER_RESPONSE,
																						 new WcdmaRxBerResponseConversion());
			// The WaitV2 response is keyed by its own constant, separate from the plain wait
			// response above, so each wait variant decodes through its own converter.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4195_W_RX_WAIT_V2_RESPONSE,
																						 new WcdmaRxWaitV2ResponseConversion());
			// GSM responses follow. For example, the int value of
			// CoreMessages.C4106_G_TX_PCL_RESPONSE, used as the key, returns the
			// GsmTxPclResponseConversion created two entries below.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4100_G_RX_RSSI_RESPONSE,
																						 new GsmRxRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4102_G_RX_WAIT_RESPONSE,
																						 new GsmRXWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4104_G_RX_IQ_RESPONSE,
																						 new GsmRxIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4106_G_TX_PCL_RESPONSE,
																						new GsmTxPclResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4108_G_TX_DAC_RESPONSE,
																						new GsmTxDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4158_G_RX_ALIGN_RESPONSE,
																						 new GsmRxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4160_G_TX_ALIGN_RESPONSE,
																						 new GsmTxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4227_G_RX_SYNC_RESPONSE,
																						 new GsmRxSyncResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4229_G_RX_AFC_RESPONSE,
																						 new GsmRxAfcResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4231_G_RX_GAIN_RESPONSE,
																						 new GsmRxGainResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4233_G_RX_FREQ_COMP_RESPONSE,
																						 new GsmRxFreqCompCalibResponseConversion());
			// The SNR constant and the converter class both carry SnrMeas in their names here. The
			// request side for the same operation is keyed by GsmRXSnrRequest.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4243_G_RX_SNR_MEAS_RESPONSE,
																						 new GsmRxSnrMeasResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4203_G_RX_BER_RESPONSE,
																						 new GsmRxBerResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4193_G_RX_WAIT_V2_RESPONSE,
																						 new GsmRxWaitV2ResponseConversion());
			// Plain LTE responses follow, matching the LteRX and LteTX request group. Their keys
			// are distinct constants from the LTE TDD and LTE FDD responses registered later.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4170_L_RX_ALIGN_RESPONSE,
																						 new LteRxAlingResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4230_L_RX_IQ_RESPONSE,
																						 new LteRxIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4226_L_RX_RSSI_RESPONSE,
																						 new LteRXRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4228_L_RX_WAIT_RESPONSE,
																						 new LteRXWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4172_L_TX_ALIGN_RESPONSE,
																						 new LteTxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4152_L_TX_DBM_RESPONSE,
																						 new LteTxDbmResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4154_L_TX_DAC_RESPONSE,
																						new LteTxDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4273_L_RX_SYNC_RESPONSE,
																						new LteRxSyncResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4275_L_RX_GAIN_CALIB_RESPONSE,
																						new LteRxGainCalibResponseConversion());
			// The SNR response converter class name contains SnrMeasCalib, unlike the
			// LteRxSnrMeasRequestConversion on the request side. The two are unrelated objects in
			// separate tables.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4277_L_RX_SNR_MEAS_RESPONSE,
																						 new LteRxSnrMeasCalibResponseConversion());
			// LTE TDD responses are registered here, before the CDMA2000 group, although on the
			// request side they come last. The constants for this group all use the L_TDD_TDD
			// prefix.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4343_L_TDD_TDD_RX_ALIGN_RESPONSE,
																						 new LtetddRXAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4341_L_TDD_TDD_RX_IQ_RESPONSE,
																						new LtetddRXIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4337_L_TDD_TDD_RX_RSSI_RESPONSE,
																						 new LtetddRXRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4339_L_TDD_TDD_RX_WAIT_RESPONSE,
																						 new LtetddRXWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4349_L_TDD_TDD_TX_DAC_RESPONSE,
																						 new LtetddTXDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4347_L_TDD_TDD_TX_DBM_RESPONSE,
																						 new LtetddTXDbmResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4351_L_TDD_TDD_TX_ALIGN_RESPONSE,
																						 new LtetddTXAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4345_L_TDD_TDD_RX_BLER_RESPONSE,
																						 new LtetddRXBlerResponseConversion());
			// CDMA2000 responses begin here. Most keys use the C2K prefix in the constant name.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4174_C2K_RX_RSSI_RESPONSE,
																						 new Cdma2kRxRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4176_C2K_RX_WAIT_RESPONSE,
																						 new Cdma2kRxWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4178_C2K_RX_IQ_RESPONSE,
																						 new Cdma2kRxIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4180_C2K_TX_DBM_RESPONSE,
																						 new Cdma2kTxDbmResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4182_C2K_TX_DAC_RESPONSE,
																						 new Cdma2kTxDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4184_C2K_RX_ALIGN_RESPONSE,
																						 new Cdma2kRxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4186_C2K_TX_ALIGN_RESPONSE,
																						 new Cdma2kTxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4289_C2K_RX_SYNC_RESPONSE,
																						 new Cdma2kRxSyncResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4291_C2K_RX_GAIN_CALIB_RESPONSE,
																						 new Cdma2kRxGainCalibResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4293_C2K_RX_SNR_MEAS_RESPONSE,
																						 new Cdma2kRxSnrMeasResponseConversion());
			// The FER and WaitV2 responses in this group are keyed by constants whose names use
			// CDMA2K and end in V2, unlike the C2K constants above. They still go in as plain int
			// keys in the same table.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4211_CDMA2K_RX_FER_RESP_V2,
																						 new Cdma2kRxFerResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4201_CDMA2K_RX_WAIT_RESP_V2,
																						 new Cdma2kRxWaitV2ResponseConversion());
			// TD-SCDMA responses follow, covering the same operations as the TD-SCDMA request
			// group.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4120_T_RX_RSSI_RESPONSE,
																						 new TdscdmaRxRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4122_T_RX_WAIT_RESPONSE,
																						 new TdscdmaRxWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4126_T_TX_DBM_RESPONSE,
																						 new TdscdmaTxDbmResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4128_T_TX_DAC_RESPONSE,
																						 new TdscdmaTxDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4166_T_RX_ALIGN_RESPONSE,
																						 new TdscdmaRxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4124_T_RX_IQ_RESPONSE,
																						 new TdscdmaRxIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4168_T_TX_ALIGN_RESPONSE,
																						 new TdscdmaTxAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4245_T_RX_SYNC_RESPONSE,
																						 new TdscdmaRxSyncResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4247_T_RX_AFC_CALIB_RESPONSE,
																						 new TdscdmaRxAfcCalibResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4249_T_RX_GAIN_CALIB_RESPONSE,
																						 new TdscdmaRxGainCalibResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4251_T_RX_FREQ_COMP_CAL_RESPONSE,
																						 new TdscdmaRxFreqCompResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4253_T_RX_SNR_MEAS_RESPONSE,
																						 new TdscdmaRxSnrMeasResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4207_T_RX_BER_RESPONSE,
																						 new TdscdmaRxBerResponseConversion());
			// The WaitV2 response constant here ends in RESPONSE_V2 rather than the pattern used
			// by the other TD-SCDMA constants. It is keyed independently of the plain wait
			// response.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4197_TDSCDMA_RX_WAIT_RESPONSE_V2,
																							new TdscdmaRxWaitV2ResponseConversion());
			// LTE FDD responses make up the last group. Their constants carry the L_TDD_FDD prefix
			// and are paired with the Ltefdd response converters.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4306_L_TDD_FDD_RX_RSSI_RESPONSE,
																							 new LtefddRXRssiResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4308_L_TDD_FDD_RX_WAIT_RESPONSE,
																							 new LtefddRXWaitResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4310_L_TDD_FDD_RX_IQ_RESPONSE,
																							 new LtefddRXIqResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4312_L_TDD_FDD_RX_ALIGN_RESPONSE,
																							 new LtefddRXAlignResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4304_L_TDD_FDD_TX_DBM_RESPONSE,
																							 new LtefddTXDbmResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4315_L_TDD_FDD_TX_DAC_RESPONSE,
																							 new LtefddTXDacResponseConversion());
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4317_L_TDD_FDD_TX_ALIGN_RESPONSE,
																							 new LtefddTXAlignResponseConversion());
			// The BLER and WaitV2 responses for the Ltefdd family are keyed by constants with the
			// LTEMODEM prefix, not the L_TDD_FDD prefix used just above. Only the int value
			// matters for lookup.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4209_LTEMODEM_RX_BLER_RESPONSE,
																						 new LtefddRXBlerResponseConversion());
			// This is the final registration. When the constructor returns, both tables are
			// complete and nothing in this class writes to them again.
			s_INta2RfResponseSubblocConverters.Add(CoreMessages.C4199_LTEMODEM_RX_WAIT_RESPONSE_V2,
																							new LtefddRXWaitV2ResponseConversion());
		}
	}
}
