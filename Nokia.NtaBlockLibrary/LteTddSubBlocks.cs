namespace Nokia.NtaBlockLibrary
{
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System.Text;
	using System.Xml.Serialization;

	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// Substructures that require phy knowledge
	/// </summary>	
	[Serializable]
	[TypeConverter(typeof(PropertySorter))]
	public abstract class LtetddSubBlock : SubBlock, ISerializable
	{
		#region Construction

		/// <summary>
		/// Creates a new instance of LtetddSubBlock.
		/// </summary>
		public LtetddSubBlock()
			: base()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="LtetddSubBlock"/> class.
		/// </summary>
		/// <param name="rfBand">The RF band.</param>
		/// <param name="channel">The channel.</param>
		public LtetddSubBlock(LteBand rfBand, string channel)
		{
			// The band is checked first. Its NotSupportedException leaves this constructor
			// unwrapped, unlike a failure in the channel assignment below.
			this.RFBand = rfBand;
			try
			{
				this.Channel = channel;
			}
			catch(Exception e)
			{
				// Any failure from the channel assignment is rethrown as a plain Exception, with
				// the original kept as the inner exception.
				throw new Exception("invalid channel", e);
			}
		}

		#endregion
		
		#region Fields
		/// <summary>
		/// RF band
		/// </summary>
		[NonSerialized]
		private LteBand rfBand = LteBand.Band33;

		/// <summary>
		/// RF band
		/// </summary>
		[PropertyOrder(1), Description("Band")]
		public LteBand RFBand
		{
			get { return this.rfBand; }
			set 
			{ 
				// Lower bound only. Any band whose numeric value is above 30 passes, including the
				// default Band33. Values of 30 or less throw and leave the current band unchanged.
				if((ushort)value>30)
				{
					this.rfBand = value; 
				}
				else
				{
					throw new NotSupportedException("For LTE TDD the band needs to be from BAND33 to Band 41.");
				}
			}
		}

		/// <summary>
		/// Channel
		/// </summary>
		private string channel;

		/// <summary>
		/// Channel
		/// </summary>
		[PropertyOrder(2), Description("LTE Channel" +
			"\r\n" +
			"\nband_I:   1" +
			"\r\nband_II:  2" +
			"\r\nband_III: 3" +
			"\r\n")]
		public string Channel
		{
			get { return this.channel; }
			set { this.channel = value; }
		}

		#endregion

		# region Serialization of private fields
		/// <summary>
		/// Used for serialization
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		public new void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// store properties of the base class  
			base.GetObjectData(info,context);

			// Add your custom properties (private variables)
			info.AddValue("rfBand", this.rfBand);
			// These keys must match the names read back in the serialization constructor. rfBand
			// is written here by hand even though the field is NonSerialized.
			info.AddValue("channel", this.channel);
		}

		/// <summary>
		/// Used for serialization
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected LtetddSubBlock(SerializationInfo info, StreamingContext context)
			: base(info,context)
		{
			// get values of variables that are added in the GetObjectData method.       
			this.rfBand = (LteBand)info.GetValue("rfBand", typeof(LteBand));
			this.channel = info.GetString("channel");
		}

        #endregion

    }
}
