/*
 * Describes an RF initialisation request that names the RF system and the RF path, reported as the
 * RfInitRequest sub block type. It has only a parameterless constructor, so callers set System and
 * Path through properties, which PropertySorter lists in PropertyOrder sequence.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfInitRequest : SubBlock, ISerializable
    {
        [NonSerializedAttribute()]
        RfPath path;
        RFMode system;

        public RfInitRequest()
        {
        }

        [PropertyOrderAttribute(1)]
        [Description("RF System")]
        public RFMode System
        {
            get
            {
                return system;
            }
            set
            {
                system = value;
            }
        }

        [Description("RF Path")]
        [PropertyOrderAttribute(2)]
        public RfPath Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        public override SubBlockType SubBlockType
        {
            get { return NtaBlockLibrary.SubBlockType.RfInitRequest; }
        }
    }
}
