/*
 * Request sub-block that carries a single 16-bit information word and no band or channel, editable
 * in a property grid.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public sealed class RfInformRequest : SubBlock
    {
        #region | member variable |
        /// <summary>
        /// NonSerialized leaves the field out of binary serialization, but XmlSerializer still
        /// writes it through the public Information property.
        /// </summary>
        [NonSerializedAttribute]
		private ushort information;
        #endregion

        #region | constructor |
        public RfInformRequest()
			: base()
		{}
		
		/// <summary>
		/// Calls the parameterless base constructor and sets the word through the property; 0 is
		/// what the default constructor leaves.
		/// </summary>
		public RfInformRequest(ushort information)
            : base()
        {
			this.Information = information;
        }
        #endregion

        #region | overrides |
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.RfInformRequest;
            }
        }
        #endregion

        #region | properties |
        [Description("Data to write")]
        [PropertyOrder(1)]
        public ushort Information
        {
            get
            {
                return this.information;
            }
            set
            {
                this.information = value;
            }
        }
        #endregion
    }
}
