using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Non-Periodic, To be used with GpsRXCnoRequest
    /// </summary>
    public class GpsRXCnoResponse : ResponseSubBlock
    {
        #region Variable Declaration

        private short cno;

        #endregion

        #region Constructors
        public GpsRXCnoResponse()
        {

        }

        public GpsRXCnoResponse(int status, int info)
            : base(status, info)
        {

        }

        /// <summary>
        /// Does not chain to the status/info base constructor, so status and info stay at the base
        /// defaults.
        /// </summary>
        public GpsRXCnoResponse(short cno)
        {
            CNO = cno;
        }
        #endregion

        #region Properties
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GpsRXCnoResponse; }
        }
        /// <summary>
        /// Stored as Q8 fixed point and shown in dBm by the converter; for example, 256 reads as 1
        /// dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short CNO
        {
            get { return this.cno; }
            set { this.cno = value; }
        }
        #endregion
    }
}
