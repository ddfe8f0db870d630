namespace Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter
{
    using System.Collections.Generic;
    using NtaBlockLibrary;

    /// <summary>
    /// Converts between nta2 subblocks and ISI messages
    /// </summary>
    public class IsiConverter
    {
        // These dictionarys have something in common: the 
        // the idea of converting one type of data
        // to another. 
        private readonly Dictionary<SubBlockType, INta2SubblockConverter> s_INta2SubblockConverterConverters;
        /// <summary>
        /// Response converters are keyed by the sub block id, read from the first two bytes of a
        /// response.
        /// </summary>
        private readonly Dictionary<int, INta2ResponseSubblockConverter> s_INta2ResponseSubblocConverters;

        public IsiConverter()
        {
            s_INta2SubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            s_INta2ResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();
        }

        /// <summary>
        /// There is nothing to set up here. Converters come only through AddSubblockConverters and
        /// AddResponseConverters.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Add existing subblock converters during initilalization period
        /// </summary>
        /// <param name="converters">
        /// converters to be added 
        /// </param>
        public void AddSubblockConverters(Dictionary<SubBlockType, INta2SubblockConverter> converters)
        {
            foreach (KeyValuePair<SubBlockType, INta2SubblockConverter> converter in converters)
            {
                // Dictionary.Add throws ArgumentException on a key that is already registered.
                // Entries added before the duplicate stay in place.
                s_INta2SubblockConverterConverters.Add(converter.Key, converter.Value);
            }
        }
/// <summary>
        /// Add existing response subblock converters during initilalization period
        /// </summary>
        /// <param name="converters">
        /// converters to be added 
        /// </param>
        public void AddResponseConverters(Dictionary<int , INta2ResponseSubblockConverter> converters)
        {
            foreach (KeyValuePair<int, INta2ResponseSubblockConverter> converter in converters)
            {
                // A duplicate id throws here as well, and entries added before it are kept.
                s_INta2ResponseSubblocConverters.Add(converter.Key, converter.Value);
            }
        }


        /// <summary>
        /// checks existence of a particular id in the lookup
        /// </summary>
        /// <param name="sbId">
        /// check for the existence of SBId 
        /// </param>
        /// <returns>
        /// true if a response converter is registered for the id
        /// </returns>
        public bool DoesItExistInSbRespConverters(int sbId)
        {
            return s_INta2ResponseSubblocConverters.ContainsKey(sbId);
        }
        /// <summary>
        /// converts all nta2 subblocks in to an isi message
        /// </summary>
        /// <param name="subBlock">
        /// sublock to be converted to ISI message
        /// </param>
        /// <returns>
        /// a block converted to an isi message
        /// </returns>
        public byte[] Block2Isi(SubBlock subBlock)
        {
            // The indexer throws KeyNotFoundException when no converter is registered for the
            // type.
            INta2SubblockConverter nta2Subblock = s_INta2SubblockConverterConverters[subBlock.SubBlockType];

            // Call correct function
            return nta2Subblock.ToIsiMessage(subBlock);
        }

        /// <summary>
        /// converts all ISI message to Nta2 subblock responses
        /// </summary>
        /// <param name="bytes">
        /// byte array to be converted to a subblock response
        /// </param>
        /// <returns>
        /// subblock response converted from the ISI byte array
        /// </returns>
        public ResponseSubBlock IsiSubblockToBlockrespose(byte[] bytes)
        {
            // The first word is the sub block id used as the key. The converter still receives the
            // whole array, id included.
            ushort currentPos = HelperFunctions.UMsLsToWord(bytes[0], bytes[1]);
            // This throws KeyNotFoundException for an unknown id. DoesItExistInSbRespConverters
            // lets callers check first.
            INta2ResponseSubblockConverter nta2ResponseSubBlock = s_INta2ResponseSubblocConverters[currentPos];
            return nta2ResponseSubBlock.ToResponseSublock(bytes); 
        }

        /// <summary>
        /// Converts ISI message into a information block
        /// </summary>
        /// <param name="numberOfSbs">
        /// Number of subblock attached
        /// </param>
        /// <param name="sbData">
        /// byte data to be converted to a information subblock
        /// </param>
        /// <param name="information">
        /// Information text in the message
        /// </param>
        /// <returns>
        /// Information subblock
        /// </returns>
        public InformationSubBlock IsiSubblockToInfoBlock(ushort numberOfSbs, byte[] sbData, string information)
        {
            InformationSubBlock infoSb = new InformationSubBlock();
            // Only data whose first word is 644 is parsed. Any other data is wrapped whole, with
            // the caller's numberOfSbs and information.
            if (HelperFunctions.MsLsToWord(sbData[0], sbData[1]) == 644)
            {
                int currentPos = 2;
                // Despite its name, this word serves as the end offset of the data when the
                // trailing bytes are copied.
                ushort numberOfSbsInIsi = (ushort)HelperFunctions.MsLsToWord(sbData[currentPos], sbData[currentPos + 1]);
                currentPos += sizeof(ushort);

                // The caller's numberOfSbs is replaced by the count carried in the data.
                numberOfSbs = (ushort)HelperFunctions.MsLsToWord(sbData[currentPos], sbData[currentPos + 1]);
                currentPos += sizeof(ushort);

                ushort lengthOfString = (ushort)HelperFunctions.MsLsToWord(sbData[currentPos], sbData[currentPos + 1]);
                currentPos += sizeof(ushort);

                byte[] bytesOfString = new byte[lengthOfString];
                System.Buffer.BlockCopy(sbData, currentPos, bytesOfString, 0, lengthOfString);
                information = HelperFunctions.ByteArrayToString(bytesOfString);

                // Trims '\0' characters from both ends, so the string's length can end up shorter
                // than lengthOfString.
                information = information.Trim(new char[1]);

                byte[] unparsedBytes = new byte[0];
                if (numberOfSbs > 0)
                {
                    // Pads the string to a 4-byte boundary. For example, length 5 gives 3 and
                    // length 8 gives 0.
                    int padding = (4 - (lengthOfString % 4)) % 4;
                    currentPos += padding + lengthOfString;

                    // For example, with an end offset of 40, an 8-byte header and a 5-byte string
                    // padded to 8, currentPos is 16 and 24 bytes are copied.
                    unparsedBytes = new byte[numberOfSbsInIsi - currentPos];
                    System.Buffer.BlockCopy(sbData, currentPos, unparsedBytes, 0, numberOfSbsInIsi - currentPos);
                }

                // The length passed is that of the trimmed text, not lengthOfString.
                infoSb = new InformationSubBlock(numberOfSbs, (ushort)information.Length, information, unparsedBytes);
            }
            else
            {
                infoSb = new InformationSubBlock(numberOfSbs, (ushort)information.Length, information, sbData);
            }
            return infoSb;
        }
    }
}
