/*
 * Holds the four settings of an FM radio receive trigger request sub-block and exposes them as
 * described properties, ordered for a property grid through PropertySorter. Values are set through
 * the constructor or the setters. They round-trip through custom serialization, where the private
 * constructor reads back the same keys that GetObjectData writes beside the base class entries.
 */
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System;
using System.Runtime.Serialization;
namespace Nokia.NtaBlockLibrary
{
    [System.SerializableAttribute()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class FMRadioRXRFTriggerRequest : SubBlock, ISerializable
	{
		[NonSerializedAttribute()]
		FMRadioRFSource rfSource;
		uint frequency;
		short triggerLevel;
		ushort timeout;

		public FMRadioRXRFTriggerRequest()
		{
		}

		public FMRadioRXRFTriggerRequest(FMRadioRFSource rfSource, uint frequency, short triggerLevel, ushort timeout)
		{
			this.RfSource = rfSource;
			this.Frequency = frequency;
			this.TriggerLevel = triggerLevel;
			this.Timeout = timeout;
		}

		/// <summary>
		/// Each key string must match the one written in GetObjectData, because GetValue throws
		/// when an entry is missing.
		/// </summary>
		private FMRadioRXRFTriggerRequest(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.rfSource = (FMRadioRFSource)info.GetValue("rfSource", typeof(FMRadioRFSource));
			this.frequency = info.GetUInt32("frequency");
			this.triggerLevel = info.GetInt16("triggerLevel");
			this.timeout = info.GetUInt16("timeout");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the base entries so that the base deserialization constructor, called before
			// this class's fields are read, can restore them.
			base.GetObjectData(info, context);
			info.AddValue("rfSource", this.rfSource);
			info.AddValue("frequency", this.frequency);
			info.AddValue("triggerLevel", this.triggerLevel);
			info.AddValue("timeout", this.timeout);
		}

		[PropertyOrderAttribute(0)]
		public override NtaBlockLibrary.SubBlockType SubBlockType
		{
			get
			{
				// Fixed tag for this sub-block kind, independent of any field value.
				return NtaBlockLibrary.SubBlockType.FMRadioRXRFTriggerRequest;
			}
		}

		[PropertyOrderAttribute(1)]
		[Description(@"Source of antenna")]
		public FMRadioRFSource RfSource
		{
			get
			{
				return rfSource;
			}
			set
			{
				rfSource = value;
			}
		}

		[PropertyOrderAttribute(2)]
		[Description("RX Frequency [kHz]\r\n\nRange [0, 42949672.96] MHz\r\n")]
		public UInt32 Frequency
		{
			get
			{
				return frequency;
			}
			set
			{
				frequency = value;
			}
		}

		[Description("Trigger Level [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128; 127.996] dBm\r\nResolution:  1/256 dBm/bit")]
		[TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.Q8dBmTypeConverter))]
		[PropertyOrderAttribute(3)]
		public System.Int16 TriggerLevel
		{
			get
			{
				return triggerLevel;
			}
			set
			{
				triggerLevel = value;
			}
		}

		[PropertyOrderAttribute(4)]
		[Description("Time for block execution [ms]\r\n\nRange: [0; 65535] ms")]
		public UInt16 Timeout
		{
			get
			{
				return timeout;
			}
			set
			{
				timeout = value;
			}
		}
	}
}
