/*
 * Stores channel numbers under keys made from a band's enum name, an underscore and a channel
 * name.
 */
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{  
    public class ChannelLookupTable: Dictionary<string, int>
    {
        public void Add(GsmBand band, string channelName, int channelNumber)
        {
            // A repeated band and name pair makes a duplicate key, so Dictionary.Add throws
            // ArgumentException.
            this.Add(band.ToString() + "_" + channelName, channelNumber);
        }

        public void Add(WcdmaBand band, string channelName, int channelNumber)
        {
            this.Add(band.ToString() + "_" + channelName, channelNumber);
        }

        public void Add(TdScdmaBand band, string channelName, int channelNumber)
        {
            this.Add(band.ToString() + "_" + channelName, channelNumber);
        }
    }   
}
