/*
 * Holds an ordered list of BlockItem objects with an id and a name, and acts on the sequence as a
 * whole. Save writes it to a file as XML, Clone makes a deep copy by writing and reading XML in
 * memory, and SetChannels rewrites channel strings in place. SetChannels dispatches on each item's
 * SubBlockType to one of six private SetChannel overloads. All six share one rule: a channel that
 * already parses as Int16 is kept, and any other is replaced by the table entry keyed
 * "<RFBand>_<Channel>". Save and Clone each build an XmlSerializer for BlockSequence, so both see
 * the same members and known types.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Registers BlockResponse with the XmlSerializer that Save and Clone build for this type.
    /// BlockResponse objects found where a base type is declared can then be written and read back;
    /// without this, such an object makes serialization throw InvalidOperationException.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(BlockResponse))]
    public class BlockSequence : ICloneable
    {
        int id;
        string name;
        /// <summary>
        /// Starts as an empty list, so SetChannels on a new sequence runs zero iterations. The
        /// Items setter swaps this reference instead of copying entries.
        /// </summary>
        List<BlockItem> items = new List<BlockItem>();

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, and the Deserialize call in
        /// Clone depends on it.
        /// </summary>
        public BlockSequence()
        {

        }
        /// <summary>
        /// Written as an XML attribute of the BlockSequence element instead of as a child element;
        /// Name below does the same.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {

            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public List<BlockItem> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }
        /// <summary>
        /// Writes the XML form of this sequence to fileName. FileMode.Create makes a new file or
        /// truncates an existing one, so an earlier save at the same path is replaced.
        /// </summary>
        public void Save(string fileName)
        {
            System.IO.FileStream fs;
            fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(BlockSequence));
            // Serializes everything reachable through public read/write members, including each
            // entry of Items.
            serializer.Serialize(fs, this);
            fs.Close();

        }


        /// <summary>
        /// Deep copy by XML round trip: the result is a new BlockSequence, returned as object,
        /// built from fresh objects. Only what XmlSerializer writes is copied, that is, public
        /// read/write fields and properties not marked XmlIgnore. For instance,
        /// GsmRXIqRequest.TSActivity travels only through its TSActivityAsInt16 element.
        /// </summary>
        public object Clone()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.IO.StringWriter sw;
            sw = new System.IO.StringWriter(sb);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(BlockSequence));
            // The StringWriter appends straight into sb, so sb holds the complete document once
            // Serialize returns.
            serializer.Serialize(sw, this);
            sw.Close();
            System.IO.StringReader sr;

            sr = new System.IO.StringReader(sb.ToString());
            // Reuses the same serializer instance, so reading accepts exactly the types and
            // members that writing produced.
            object result = serializer.Deserialize(sr);
            sr.Close();

            return result;
        }

        /// <summary>
        /// Casts the table explicitly to Dictionary&lt;string, int&gt; and hands it to the overload
        /// below, which does all the work.
        /// </summary>
        public void SetChannels(ChannelLookupTable channelLochupTable)
        {
            this.SetChannels((Dictionary<string, int>)channelLochupTable);
        }


        /// <summary>
        /// Resolves channel names in every item, in place. Each case casts its sub-block with 'as'
        /// to a named class; if the object is of another class the cast gives null and SetChannel
        /// throws NullReferenceException. Types with an empty case or no case are left as they are.
        /// A missing key throws KeyNotFoundException partway through, leaving items already visited
        /// converted and later ones untouched. Running it again changes nothing, since converted
        /// channels parse as numbers and are skipped.
        /// </summary>
        public void SetChannels(Dictionary<string, int> channelLookupTable)
        {
            foreach (BlockItem bi in this.Items)
            {

                switch (bi.SubBlock.SubBlockType)
                {
                    // Audio sub-blocks are left unchanged.
                    case SubBlockType.AudioSignalGenerateRequest:
                    case SubBlockType.AudioSignalGenerateResponse:
                    case SubBlockType.AudioSignalMeasureRequest:
                    case SubBlockType.AudioSignalMeasureResponse:
                    case SubBlockType.AudioSignalLoopRequest:
                    case SubBlockType.AudioRXTriggerRequest:
                        break;

                    // EM ADC and FM radio sub-blocks are left unchanged.
                    case SubBlockType.EmAdcRawMeasureRequest:
                    case SubBlockType.EmAdcRawMeasureResponse:
                    case SubBlockType.EmAdcTriggerRequest:
                    case SubBlockType.FMRadioRXAudioMeasureRequest:
                    case SubBlockType.FMRadioRXAudioMeasureResponse:
                    case SubBlockType.FMRadioRXAudioLoopRequest:
                    case SubBlockType.FMRadioRXAudioLoopResponse:
                    case SubBlockType.FMRadioRXRFTriggerRequest:
                    case SubBlockType.FMRadioRXRFTriggerResponse:
                    case SubBlockType.FMRadioRXRssiRequest:
                    case SubBlockType.FMRadioRXRssiResponse:
                    case SubBlockType.FMRadioTXDacRequest:
                    case SubBlockType.FMRadioTXDacResponse:
                        break;

                    // The AFC calibration request keeps its band and channel in a single Point, so
                    // it goes to the overload that reads sub.Point.
                    case SubBlockType.GsmRXAfcCalibRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmRXAfcCalibRequest);
                        break;
                    // Response cases do nothing; only request types have their channels resolved.
                    case SubBlockType.GsmRXAfcCalibResponse:

                        break;

                    // Requests whose band and channel are fields of the sub-block itself go to the
                    // GsmSubBlock overload.
                    case SubBlockType.GsmRXAlignRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;
                    case SubBlockType.GsmRXAlignResponse:

                        break;

                    // Requests with a Points list go to the overload that resolves each point
                    // separately, since every point carries its own band and channel.
                    case SubBlockType.GsmRXFreqCompCalibRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlockPoints);
                        break;
                    case SubBlockType.GsmRXFreqCompCalibResponse:

                        break;

                    case SubBlockType.GsmRXGainCalibRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlockPoints);
                        break;
                    case SubBlockType.GsmRXGainCalibResponse:

                        break;

                    case SubBlockType.GsmRXIqRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;
                    case SubBlockType.GsmRXIqResponse:

                        break;

                    case SubBlockType.GsmRXRssiRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;
                    case SubBlockType.GsmRXRssiResponse:

                        break;

                    case SubBlockType.GsmRXSnrRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlockPoints);
                        break;
                    case SubBlockType.GsmRXSnrResponse:

                        break;

                    case SubBlockType.GsmRXWaitRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;
                    case SubBlockType.GsmRXWaitResponse:

                        break;

                    case SubBlockType.GsmRXSyncRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlockPoints);
                        break;
                    case SubBlockType.GsmRXSyncResponse:

                        break;

                    case SubBlockType.GsmTXAlignRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;
                    case SubBlockType.GsmTXAlignResponse:

                        break;

                    case SubBlockType.GsmTXDacRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;
                    case SubBlockType.GsmTXDacResponse:

                        break;

                    case SubBlockType.GsmTXPclRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as GsmSubBlock);
                        break;

                    // RF stop, calibration value load/store and RF IC read/write blocks are left
                    // unchanged.
                    case SubBlockType.RfStopRequest:

                        break;
                    case SubBlockType.RfCalibrationValuesLoadRequest:
                    case SubBlockType.RfCalibrationValuesLoadResponse:
                    case SubBlockType.RfCalibrationValuesStoreRequest:

                    case SubBlockType.RfIcReadRequest:
                    case SubBlockType.RfIcReadResponse:
                    case SubBlockType.RfIcWriteRequest:
                        break;

                    // TD-SCDMA requests follow the same three-way grouping as GSM: a single Point,
                    // a Points list, or fields on the sub-block.
                    case SubBlockType.TdScdmaRXAfcCalibRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaRXAfcCalibRequest);
                        break;
                    case SubBlockType.TdScdmaRXAfcCalibResponse:

                        break;

                    case SubBlockType.TdScdmaRXGainCalibRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlockPoints);
                        break;
                    case SubBlockType.TdScdmaRXGainCalibResponse:

                        break;

                    case SubBlockType.TdScdmaRXFreqCompCalibRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlockPoints);
                        break;
                    case SubBlockType.TdScdmaRXFreqCompCalibResponse:

                        break;

                    case SubBlockType.TdScdmaRXIqRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlock);
                        break;
                    case SubBlockType.TdScdmaRXIqResponse:

                        break;

                    case SubBlockType.TdScdmaRXRssiRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlock);
                        break;
                    case SubBlockType.TdScdmaRXRssiResponse:

                        break;

                    case SubBlockType.TdScdmaRXSnrRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlockPoints);
                        break;
                    case SubBlockType.TdScdmaRXSnrResponse:

                        break;

                    case SubBlockType.TdScdmaRXSyncRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlockPoints);
                        break;
                    case SubBlockType.TdScdmaRXSyncResponse:

                        break;

                    case SubBlockType.TdScdmaRXWaitRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlock);
                        break;
                    case SubBlockType.TdScdmaRXWaitResponse:

                        break;

                    case SubBlockType.TdScdmaTXDacRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlock);
                        break;
                    case SubBlockType.TdScdmaTXDacResponse:

                        break;

                    case SubBlockType.TdScdmaTXDbmRequest:
                        SetChannel(channelLookupTable, bi.SubBlock as TdScdmaSubBlock);
                        break;
                    case SubBlockType.TdScdmaTXDbmResponse:

                        break;

                    // WCDMA and WLAN sub-blocks and the audio external loop request are left
                    // unchanged, as is any type not listed in this switch.
                    case SubBlockType.WcdmaRXAfcCalibRequest:
                    case SubBlockType.WcdmaRXFreqCompCalibRequest:
                    case SubBlockType.WcdmaRXFreqCompCalibResponse:
                    case SubBlockType.WcdmaRXGainCalibRequest:
                    case SubBlockType.WcdmaRXGainCalibResponse:

                    case SubBlockType.WcdmaRXIqRequest:
                    case SubBlockType.WcdmaRXIqResponse:
                    case SubBlockType.WcdmaRXRssiRequest:
                    case SubBlockType.WcdmaRXRssiResponse:

                    case SubBlockType.WcdmaRXSnrRequest:
                    case SubBlockType.WcdmaRXSnrResponse:
                    case SubBlockType.WcdmaRXWaitRequest:
                    case SubBlockType.WcdmaRXSyncRequest:
                    case SubBlockType.WcdmaRXSyncResponse:
                    case SubBlockType.WcdmaRXWaitResponse:

                    case SubBlockType.WcdmaTXDacRequest:
                    case SubBlockType.WcdmaTXDacResponse:
                    case SubBlockType.WcdmaTXDbmRequest:

                    case SubBlockType.WlanRXRssiRequest:
                    case SubBlockType.WlanRXRssiResponse:
                    case SubBlockType.WlanRXTriggerRequest:
                    case SubBlockType.AudioSignalExternalLoopRequest:
                        break;
                }
            }
        }

        /// <summary>
        /// Resolves the channel held in sub.Point. Example: a channel of "62" parses, so nothing
        /// changes. A channel of "Low" with a band whose ToString gives B builds the key "B_Low",
        /// and a table value of 62 turns the channel into "62". A numeric string outside the Int16
        /// range, such as "40000", fails the parse and is looked up as "B_40000".
        /// </summary>
        private static void SetChannel(Dictionary<string, int> channelLookupTable, GsmRXAfcCalibRequest sub)
        {
            short chnl;
            // Only whether the parse succeeds matters; the parsed value in chnl is discarded.
            if (Int16.TryParse(sub.Point.Channel, out chnl)) return;

            string key = sub.Point.RFBand.ToString() + "_" + sub.Point.Channel;
            // The dictionary indexer throws KeyNotFoundException for an unknown key; the int found
            // is stored back as its decimal string.
            sub.Point.Channel = channelLookupTable[key].ToString();
        }

        /// <summary>
        /// Applies the single-Point rule to each entry of sub.Points. Numeric entries are skipped
        /// with continue, so a list may mix numbers and names. An exception on one entry leaves
        /// earlier entries already converted.
        /// </summary>
        private static void SetChannel(Dictionary<string, int> channelLookupTable, GsmSubBlockPoints sub)
        {
            short chnl;
            for (int i = 0; i < sub.Points.Count; i++)
            {
                if (Int16.TryParse(sub.Points[i].Channel, out chnl)) continue;

                string key = sub.Points[i].RFBand.ToString() + "_" + sub.Points[i].Channel;
                sub.Points[i].Channel = channelLookupTable[key].ToString();
            }
        }

        /// <summary>
        /// Applies the same rule to the sub-block's own RFBand and Channel.
        /// </summary>
        private static void SetChannel(Dictionary<string, int> channelLookupTable, GsmSubBlock sub)
        {
            short chnl;
            if (Int16.TryParse(sub.Channel, out chnl)) return;

            string key = sub.RFBand.ToString() + "_" + sub.Channel;
            sub.Channel = channelLookupTable[key].ToString();
        }

        /// <summary>
        /// TD-SCDMA counterpart of the GSM single-Point overload, with the same key format.
        /// </summary>
        private static void SetChannel(Dictionary<string, int> channelLookupTable, TdScdmaRXAfcCalibRequest sub)
        {
            short chnl;
            if (Int16.TryParse(sub.Point.Channel, out chnl)) return;

            string key = sub.Point.RFBand.ToString() + "_" + sub.Point.Channel;
            sub.Point.Channel = channelLookupTable[key].ToString();
        }

        /// <summary>
        /// TD-SCDMA counterpart of the GSM Points overload, converting entry by entry.
        /// </summary>
        private static void SetChannel(Dictionary<string, int> channelLookupTable, TdScdmaSubBlockPoints sub)
        {
            short chnl;
            for (int i = 0; i < sub.Points.Count; i++)
            {
                if (Int16.TryParse(sub.Points[i].Channel, out chnl)) continue;

                string key = sub.Points[i].RFBand.ToString() + "_" + sub.Points[i].Channel;
                sub.Points[i].Channel = channelLookupTable[key].ToString();
            }
        }

        /// <summary>
        /// TD-SCDMA counterpart of the GsmSubBlock overload.
        /// </summary>
        private static void SetChannel(Dictionary<string, int> channelLookupTable, TdScdmaSubBlock sub)
        {
            short chnl;
            if (Int16.TryParse(sub.Channel, out chnl)) return;

            string key = sub.RFBand.ToString() + "_" + sub.Channel;
            sub.Channel = channelLookupTable[key].ToString();
        }
    }
}
