/*
 * Converts FM radio test sub-blocks between their object form and the byte layout carried in ISI
 * messages. Two static dictionaries act as lookup tables: one maps a SubBlockType to the converter
 * that encodes a request into bytes, the other maps a received sub-block id to the converter that
 * decodes a response. Each request encoder writes a message-type word, a total-length word and
 * then its fields, always in Ms-then-Ls byte order, and pads the variable-length layouts to a
 * multiple of four bytes. Each response decoder checks the leading id against the same value its
 * converter is registered under, skips the length word and reads the status and info words. One
 * converter instance per key is created and then shared by every caller through the dictionaries.
 */
using System.Collections.Generic;
using System.IO;
using Nokia.Chi.EntityBasedCommunication;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiTranslation;
using Nokia.Connectivity.Messaging;
using Nokia.Connectivity.MessagingU;
using Nokia.Marvin.ChiLib;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.Reflection;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ChiNta2FMConversions
    {
        /// <summary>
        /// Request encoders keyed by the sub-block type; the key decides which concrete request
        /// class the encoder casts its argument to.
        /// </summary>
        public static readonly Dictionary<SubBlockType, INta2SubblockConverter> INta2FMSubblockConverterConverters =
            new Dictionary<SubBlockType, INta2SubblockConverter>();
        
        /// <summary>
        /// Response decoders keyed by the two-byte sub-block id found at the start of a received
        /// sub-block; each key equals the id that its decoder checks before parsing.
        /// </summary>
        public static readonly Dictionary<int, INta2ResponseSubblockConverter> INta2FMResponseSubblocConverters =
            new Dictionary<int, INta2ResponseSubblockConverter>();

        /// <summary>
        /// Runs once, before the first use of either dictionary. Dictionary.Add throws
        /// ArgumentException on a duplicate key, so each type and each id can be registered only
        /// once.
        /// </summary>
        static ChiNta2FMConversions()
        {
            INta2FMSubblockConverterConverters.Add(SubBlockType.FMRadioTXDacRequest, new FMRadioTXDacRequestConversion());
            INta2FMSubblockConverterConverters.Add(SubBlockType.FMRadioRXAudioMeasureRequest, new FMRadioRXAudioMeasureRequestConversion());
            INta2FMSubblockConverterConverters.Add(SubBlockType.FMRadioRXAudioLoopRequest, new FMRadioRXAudioLoopRequestConversion());
            INta2FMSubblockConverterConverters.Add(SubBlockType.FMRadioRXRssiRequest, new FMRadioRXRssiRequestConversion());
            INta2FMSubblockConverterConverters.Add(SubBlockType.FMRadioRXRFTriggerRequest, new FMRadioRXRFTriggerRequestConversion());
            
            INta2FMResponseSubblocConverters.Add(0x1902, new FMRadioTXDacResponseConversion());
            INta2FMResponseSubblocConverters.Add(0x1808, new FMRadioRXAudioMeasureResponseConversion());
            INta2FMResponseSubblocConverters.Add(0x1806, new FMRadioRXAudioLoopResponseConversion());
            INta2FMResponseSubblocConverters.Add(0x1804, new FMRadioRXRssiResponseConversion());
            INta2FMResponseSubblocConverters.Add(0x1802, new FMRadioRXRFTriggerResponseConversion());
        }
    }

    /// <summary>
    /// Encodes a TX DAC request, the one layout here that holds two variable-length lists: audio
    /// points and power-control words.
    /// </summary>
    public class FMRadioTXDacRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced with a new trace source on every call; because the dictionary holds a single
        /// shared instance, concurrent calls overwrite the same field.
        /// </summary>
        private MarvinTraceSource trace = null;

        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            // The cast throws InvalidCastException if the registry routed a sub-block of another
            // class here.
            FMRadioTXDacRequest req = (FMRadioTXDacRequest)subblock;
            // The 14 fixed bytes are the type, length, frequency (4), point count, step time and
            // power-control count; each audio point takes 8 bytes and each power-control word
            // takes 2. Example: 1 point and 0 words gives 14 + 8 + 0 = 22.
            uint bytesCount = (uint)(14 + 8 * req.NumOfAudioPoints + 2 * req.NumOfTxPowerControlData);
            // The total is always even, so the remainder is 0 or 2, and adding it rounds up to a
            // multiple of four. Example: 22 % 4 = 2, so the buffer becomes 24 bytes; with 1 point
            // and 1 word, 24 % 4 = 0 and no padding is added.
            uint fillBytes = (bytesCount % 4);
            bytesCount += fillBytes;
            byte[] bytes = new byte[bytesCount];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)Nta2IsiMessageType.FMRadioTXDacRequest);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)Nta2IsiMessageType.FMRadioTXDacRequest);
            // The length field carries the padded total, not the count of meaningful bytes.
            bytes[i++] = HelperFunctions.MsOfWord((ushort)bytesCount);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)bytesCount);
            bytes[i++] = HelperFunctions.HiByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.MsOfWord(req.NumOfAudioPoints);
            bytes[i++] = HelperFunctions.LsOfWord(req.NumOfAudioPoints);
            bytes[i++] = HelperFunctions.MsOfWord(req.StepTime);
            bytes[i++] = HelperFunctions.LsOfWord(req.StepTime);
            // AudioPoints must hold exactly NumOfAudioPoints entries. More entries would write
            // past the buffer and throw; fewer would leave zeroed slots while the count still
            // claims them.
            foreach (AudioPoint ap in req.AudioPoints)
            {
                bytes[i++] = HelperFunctions.MsOfWord(ap.AudioFrequency);
                bytes[i++] = HelperFunctions.LsOfWord(ap.AudioFrequency);
                bytes[i++] = HelperFunctions.MsOfWord(ap.AudioLevel);
                bytes[i++] = HelperFunctions.LsOfWord(ap.AudioLevel);                
                bytes[i++] = HelperFunctions.MsOfWord((ushort)ap.Channel);
                bytes[i++] = HelperFunctions.LsOfWord((ushort)ap.Channel);
                // Two zero bytes complete the fixed 8-byte entry after frequency, level and
                // channel.
                bytes[i++] = 0;
                bytes[i++] = 0;
            }
            bytes[i++] = HelperFunctions.MsOfWord(req.NumOfTxPowerControlData);
            bytes[i++] = HelperFunctions.LsOfWord(req.NumOfTxPowerControlData);
            // TxPowerControlData must likewise match NumOfTxPowerControlData, for the same reason.
            foreach (ushort txPowerControlData in req.TxPowerControlData)
            {
                bytes[i++] = HelperFunctions.MsOfWord(txPowerControlData);
                bytes[i++] = HelperFunctions.LsOfWord(txPowerControlData);
            }
            if (fillBytes != 0)
            {
                // The loop runs fillBytes − 1 times and writes two bytes per pass, so a remainder
                // of 2 gives exactly one pass. The array is already zeroed, so the pass only
                // advances i to the end.
                for (int fb = 1; fb < fillBytes; fb++)
                {
                    bytes[i++] = 0;
                    bytes[i++] = 0;
                }
            }            
            return bytes;
        }

        #endregion
    }

    /// <summary>
    /// Decodes the TX DAC response: id, length, status and info, each a two-byte word.
    /// </summary>
    public class FMRadioTXDacResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            // Offsets are fixed and nothing checks the array length. A buffer shorter than 8 bytes
            // throws IndexOutOfRangeException from the element access.
            uint i = 0;

            //SubblockId
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // A mismatched id is logged with its hex value and then rejected with
            // InvalidDataException, before any response object is built.
            if (subblockId != 0x1902)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw (new InvalidDataException("Wrong subblock id reseived"));
            }

            //Subblock length
            ushort subblockLength = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            FMRadioTXDacResponse resp = new FMRadioTXDacResponse();

            // The status is at offset 4 and the info at offset 6.
            resp.Status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            resp.Info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);            

            return resp;
        }

        #endregion
    }

    /// <summary>
    /// Encodes an audio-measure request whose tail is a list of audio frequencies, each one a
    /// single word.
    /// </summary>
    public class FMRadioRXAudioMeasureRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2SubblockConverter Members
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            FMRadioRXAudioMeasureRequest req = (FMRadioRXAudioMeasureRequest)subblock;
            // The 16 fixed bytes are the type, length, frequency (4), RF source, time, a reserved
            // word and the frequency count; each frequency adds 2. Example: 3 frequencies gives 16
            // + 6 = 22, and 22 % 4 = 2 pads it to 24.
            uint bytesCount = (uint)(16 + 2 * req.NumOfAudioFrequencies);
            uint fillBytes = (bytesCount % 4);
            bytesCount += fillBytes;
            byte[] bytes = new byte[bytesCount];

            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)Nta2IsiMessageType.FMRadioRXAudioMeasureRequest);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)Nta2IsiMessageType.FMRadioRXAudioMeasureRequest);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)bytesCount);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)bytesCount);
            bytes[i++] = HelperFunctions.HiByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.MsOfWord(req.Time);
            bytes[i++] = HelperFunctions.LsOfWord(req.Time);
            bytes[i++] = 0;//Reserved
            bytes[i++] = 0;//Reserved
            bytes[i++] = HelperFunctions.MsOfWord(req.NumOfAudioFrequencies);
            bytes[i++] = HelperFunctions.LsOfWord(req.NumOfAudioFrequencies);
            // AudioFrequencies must contain exactly NumOfAudioFrequencies values, or the writes
            // overrun the buffer or leave zeroed slots that the count claims.
            foreach (ushort audioFreq in req.AudioFrequencies)
            {
                bytes[i++] = HelperFunctions.MsOfWord(audioFreq);
                bytes[i++] = HelperFunctions.LsOfWord(audioFreq);
            }
            if (fillBytes != 0)
            {
                // As in the TX DAC encoder, the remainder is 0 or 2, so this makes at most one
                // two-byte pass over bytes that are already zero.
                for (int fb = 1; fb < fillBytes; fb++)
                {
                    bytes[i++] = 0;
                    bytes[i++] = 0;
                }
            }
            return bytes;
        }

     	#endregion
    }

    /// <summary>
    /// Decodes the audio-measure response, which has a fixed 12-byte header followed by a counted
    /// list of 8-byte measurement entries.
    /// </summary>
    public class FMRadioRXAudioMeasureResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            // The caller must supply at least 12 + 8 × count bytes. Example: a count of 2 needs 28
            // bytes; anything shorter throws IndexOutOfRangeException partway through the loop.
            uint i = 0;
            //SubblockId
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2; 
            if (subblockId != 0x1808)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw (new InvalidDataException("Wrong subblock id reseived"));
            }
            //Subblock length
            ushort subblockLength = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            //Status
            ushort status = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            //Info
            ushort info = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            //Reserved
            i += 2;
            //NumOfAudioFrequencies
            int numOfAudioFrequencies = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            List<ushort> audioFrequencies = new List<ushort>();
            List<AudioPoint> audioPoints = new List<AudioPoint>();
  
            // Each entry holds the frequency, level, channel and two trailing bytes, in the same
            // order the TX DAC request writes its audio points.
            for (int e = 0; e < numOfAudioFrequencies; e++)
            {
                AudioPoint ap = new AudioPoint();
                ap.AudioFrequency = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
                i += 2;
                ap.AudioLevel = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
                i += 2;
                // The channel word is cast straight to AudioChannel, so a value with no named
                // member is kept as a raw number.
                ap.Channel = (AudioChannel)(ushort)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
                i += 2;
                // Steps over the last two bytes of the 8-byte entry so that i lands on the next
                // entry.
                i += 2;
                audioPoints.Add(ap);
            }

            // Measured frequencies are stored only in each AudioPoint; audioFrequencies gets no
            // entries in this method.
            FMRadioRXAudioMeasureResponse resp = new FMRadioRXAudioMeasureResponse(audioPoints, audioFrequencies);
            resp.Status = status;
            resp.Info = info;

            return resp;
        }

        #endregion
    }

    /// <summary>
    /// Encodes an audio-loop request with a fixed 20-byte layout. The size is already a multiple of
    /// four, so no padding step is needed.
    /// </summary>
    public class FMRadioRXAudioLoopRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            FMRadioRXAudioLoopRequest req = (FMRadioRXAudioLoopRequest)subblock;
            // The 20 bytes are the type and length words, the frequency (4), then the RF source,
            // output channel, output gain, time, FM mode and a reserved word.
            ushort bytesCount = 20;
            byte[] bytes = new byte[bytesCount];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)Nta2IsiMessageType.FMRadioRXAudioLoopRequest);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)Nta2IsiMessageType.FMRadioRXAudioLoopRequest);
            bytes[i++] = HelperFunctions.MsOfWord(bytesCount);
            bytes[i++] = HelperFunctions.LsOfWord(bytesCount);
            bytes[i++] = HelperFunctions.HiByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)req.OutputChannel);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)req.OutputChannel);
            bytes[i++] = HelperFunctions.MsOfWord(req.OutputGain);
            bytes[i++] = HelperFunctions.LsOfWord(req.OutputGain);
            bytes[i++] = HelperFunctions.MsOfWord(req.Time);
            bytes[i++] = HelperFunctions.LsOfWord(req.Time);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)req.FM_Mode);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)req.FM_Mode);
            bytes[i++] = 0;//Reserved
            // The final byte is written without an increment; i stops at index 19, the last slot
            // of the buffer.
            bytes[i] = 0;//Reserved
            return bytes;
        }

	    #endregion
    }

    /// <summary>
    /// Decodes the audio-loop response, which has the same id, length, status and info layout as
    /// the TX DAC response.
    /// </summary>
    public class FMRadioRXAudioLoopResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            uint i = 0;
            //SubblockId
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2; 
            if (subblockId != 0x1806)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw (new InvalidDataException("Wrong subblock id reseived"));
            }
            // The length word is read and discarded; the call exists only so that i steps past it.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            FMRadioRXAudioLoopResponse resp = new FMRadioRXAudioLoopResponse();
           
            // Needs at least 8 bytes in total; the status and info sit at offsets 4 and 6.
            resp.Status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            resp.Info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);            

            return resp;
        }

        #endregion
    }

    /// <summary>
    /// Encodes an RSSI request in 12 fixed bytes: the type, length, frequency (4), RF source and
    /// time. Twelve is a multiple of four, so no padding is added.
    /// </summary>
    public class FMRadioRXRssiRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            FMRadioRXRssiRequest req = (FMRadioRXRssiRequest)subblock;
            ushort bytesCount = 12;
            byte[] bytes = new byte[bytesCount];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)Nta2IsiMessageType.FMRadioRXRssiRequest);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)Nta2IsiMessageType.FMRadioRXRssiRequest);
            bytes[i++] = HelperFunctions.MsOfWord(bytesCount);
            bytes[i++] = HelperFunctions.LsOfWord(bytesCount);
            bytes[i++] = HelperFunctions.HiByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.MsOfWord(req.Time);
            // The last write does not advance i, which ends at index 11.
            bytes[i] = HelperFunctions.LsOfWord(req.Time);
            return bytes;
        }

        #endregion
    }

    /// <summary>
    /// Decodes the RSSI response. Unlike the other short responses it carries a third word, the
    /// measured RSSI at offset 8, so it needs at least 10 bytes.
    /// </summary>
    public class FMRadioRXRssiResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            uint i = 0;
            //SubblockId
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2; 
            if (subblockId != 0x1804)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw (new InvalidDataException("Wrong subblock id reseived"));
            }
            // The length word is read and discarded, as in the other fixed-layout decoders.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            FMRadioRXRssiResponse resp = new FMRadioRXRssiResponse();
          
            resp.Status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            resp.Info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            resp.RSSI = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);

            return resp;
        }

        #endregion
    }

    /// <summary>
    /// Encodes an RF-trigger request in 16 fixed bytes: the type, length, frequency (4), RF source,
    /// trigger level, timeout and a reserved word.
    /// </summary>
    public class FMRadioRXRFTriggerRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            FMRadioRXRFTriggerRequest req = (FMRadioRXRFTriggerRequest)subblock;
            ushort bytesCount = 16;
            byte[] bytes = new byte[bytesCount];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)Nta2IsiMessageType.FMRadioRXRFTriggerRequest);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)Nta2IsiMessageType.FMRadioRXRFTriggerRequest);
            bytes[i++] = HelperFunctions.MsOfWord(bytesCount);
            bytes[i++] = HelperFunctions.LsOfWord(bytesCount);
            bytes[i++] = HelperFunctions.HiByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(req.Frequency);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)req.RfSource);
            bytes[i++] = HelperFunctions.MsOfWord(req.TriggerLevel);
            bytes[i++] = HelperFunctions.LsOfWord(req.TriggerLevel);
            bytes[i++] = HelperFunctions.MsOfWord(req.Timeout);
            bytes[i++] = HelperFunctions.LsOfWord(req.Timeout);
            bytes[i++] = 0;//Reserved
            // The trailing reserved byte is written without an increment, so i ends on the last
            // index, 15.
            bytes[i] = 0;//Reserved
            return bytes;
        }

        #endregion
    }

    /// <summary>
    /// Decodes the RF-trigger response: a checked id, a skipped length, then status and info at
    /// offsets 4 and 6. It needs at least 8 bytes.
    /// </summary>
    public class FMRadioRXRFTriggerResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;
        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            #region Instanciate trace
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            #endregion

            uint i = 0;
            //SubblockId
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2; 
            if (subblockId != 0x1802)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw (new InvalidDataException("Wrong subblock id reseived"));
            }
            // Read only to advance past the length field; its value is not kept or checked.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            FMRadioRXRFTriggerResponse resp = new FMRadioRXRFTriggerResponse();

            resp.Status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            resp.Info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);            

            return resp;
        }

        #endregion
    }
}
