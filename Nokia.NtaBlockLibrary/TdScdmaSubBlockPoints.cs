using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Class for sub block using a list of several RX points.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public abstract class TdScdmaSubBlockPoints : SubBlock, ISerializable
    {
        // serialized on equipment
        List<TdScdmaRXPoint> points = new List<TdScdmaRXPoint>();

        /// <summary>
        /// Constructor using current state as configuration.
        /// </summary>
        public TdScdmaSubBlockPoints()
        {
        }

        /// <summary>
        /// Constructor using given points as configuration.
        /// </summary>
        /// <param name="points">Points.</param>
        public TdScdmaSubBlockPoints(List<TdScdmaRXPoint> points)
        {
            // Stores the caller's list reference without copying it or checking for null. A null
            // list makes NumberOfPoints and GetObjectData throw.
            this.points = points;
        }

        /// <summary>
        /// List of TD-SCDMA RX Points
        /// </summary>
        /// 
        [PropertyOrder(2)]
        public List<TdScdmaRXPoint> Points
        {
            get { return this.points; }
            set { this.points = value; }
        }

        /// <summary>
        /// Derived from Points and has no setter. The cast to ushort wraps, so 65536 points report
        /// 0.
        /// </summary>
        [PropertyOrder(1)]
        public UInt16 NumberOfPoints
        {
            get
            {
                return (ushort)this.points.Count;
            }
        }

        #region ISerializable Members
        /// <summary>
        /// <para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para>
        /// </summary>
        /// <param name="info"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        /// <param name="context"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // The count is stored as uint under a key shared with the GSM and WCDMA point classes,
            // and it is read back with GetUInt32.
            info.AddValue("pointListSizeSerialized", this.points.Count, typeof(uint));

            // loop over points and serialize those;
            int i = 0;
            foreach (TdScdmaRXPoint item in this.points)
            {
                // Keys run "TdScdmaRXPoint0" to "TdScdmaRXPoint{n-1}". The serialization
                // constructor reads exactly that many in the same order, so the prefix and the
                // count must agree.
                info.AddValue("TdScdmaRXPoint" + i.ToString(), item, typeof(TdScdmaRXPoint));
                i++;
            }
        }

        //the secondary constructor
        // information is used from the serialized object
        /// <summary>
        /// Secondary constructor to reconstruct the serialized object.
        /// </summary>
        /// <param name="info"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        /// <param name="context"><para>This is now an INTERNAL method.</para>
        /// <para>DO NOT CALL THIS METHOD DIRECTLY.</para></param>
        protected TdScdmaSubBlockPoints(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            //first get the size of the list
            uint numOfItems = (uint)info.GetUInt32("pointListSizeSerialized");

            // update list with blank objects
            this.points = new List<TdScdmaRXPoint>();

            // loop over serialized objects and add them to our object
            for (int i = 0; i < numOfItems; i++)
            {
                // get serialized object
                TdScdmaRXPoint point = (TdScdmaRXPoint)info.GetValue("TdScdmaRXPoint" + i.ToString(), typeof(TdScdmaRXPoint));

                // and add it to our list
                this.points.Add(point);

            }
        }
        #endregion
    }
}
