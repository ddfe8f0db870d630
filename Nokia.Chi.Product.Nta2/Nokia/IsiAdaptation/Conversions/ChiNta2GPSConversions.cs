/*
 * Builds the GPS tables that IsiConverter receives: request converters keyed by SubBlockType, and
 * response converters keyed by the numeric subblock id read from a reply.
 */
using System.Collections.Generic;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ChiNta2GPSConversions
    {
        //------------------------Dictionary for Subblocks--------------------------
        public readonly static Dictionary<SubBlockType, INta2SubblockConverter> INta2GPSSubblockConverterConverters;

        public readonly static Dictionary<int, INta2ResponseSubblockConverter>
            INta2GPSResponseSubblocConverters;
            
        static ChiNta2GPSConversions()
        {

            INta2GPSSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            INta2GPSResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();

            // Dictionary.Add throws on a duplicate key, which here would surface as a type
            // initialization failure the first time the class is used.
            INta2GPSSubblockConverterConverters.Add(SubBlockType.GpsRXCnoRequest, new GpsRXCnoRequestConversion());
            INta2GPSSubblockConverterConverters.Add(SubBlockType.GpsRXTriggerRequest, new GpsRXTriggerRequestConversion());

            // Each key equals the id its converter requires in the first two bytes of the
            // subblock, 0x1c04 and 0x1c02.
            INta2GPSResponseSubblocConverters.Add(0x1c04, new GpsRXCnoResponseConversion());
            INta2GPSResponseSubblocConverters.Add(0x1c02, new GpsRXTriggerResponseConversion());
        }
    }
}
