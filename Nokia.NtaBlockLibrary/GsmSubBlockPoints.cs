using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Class for sub block using a list of several RX points.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public abstract class GsmSubBlockPoints : SubBlock, ISerializable
    {
        // serialized on equipment
        List<GsmRXPoint> points = new List<GsmRXPoint>();

        /// <summary>
        /// Constructor using current state as configuration.
        /// </summary>
        public GsmSubBlockPoints()
        {
        }

        /// <summary>
        /// Constructor using given points as configuration.
        /// </summary>
        /// <param name="points">Points.</param>
        public GsmSubBlockPoints(List<GsmRXPoint> points)
        {
            // Stores the caller's list itself, not a copy, and does not check for null. A null
            // list makes NumberOfPoints and GetObjectData throw.
            this.points = points;
        }

        /// <summary>
        /// List of GSM RX Points
        /// </summary>
        /// 
        [Editor(typeof(CustomCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(2)]
        [Description("List of GSM RX Points")]
        public List<GsmRXPoint> Points
        {
            get { return this.points; }
            set { this.points = value; }
        }

        /// <summary>
        /// Derived from Points, so it is excluded from XML and has no setter. The cast to ushort
        /// wraps: 65536 points report 0.
        /// </summary>
        [PropertyOrder(1)]
        [XmlIgnore()]
        [Description("Number of points used in measurement")]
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
            // Base fields go first so that the base serialization constructor finds them before
            // the point entries are read.
            base.GetObjectData(info, context);

            // The count is declared as uint because the deserialization constructor reads it back
            // with GetUInt32. Renaming the key here breaks reading streams that were already
            // written.
            info.AddValue("pointListSizeSerialized", this.points.Count, typeof(uint));

            // loop over points and serialize those;
            int i = 0;
            foreach (GsmRXPoint item in this.points)
            {
                // Keys run "GsmRXPoint0" to "GsmRXPoint{n-1}" in list order, and the constructor
                // rebuilds the list in the same order. The prefix must stay identical on both
                // sides.
                info.AddValue("GsmRXPoint" + i.ToString(), item, typeof(GsmRXPoint));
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
        protected GsmSubBlockPoints(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            //first get the size of the list
            uint numOfItems = (uint)info.GetUInt32("pointListSizeSerialized");

            // update list with blank objects
            this.points = new List<GsmRXPoint>();

            // loop over serialized objects and add them to our object
            for (int i = 0; i < numOfItems; i++)
            {
                // get serialized object
                GsmRXPoint point = (GsmRXPoint)info.GetValue("GsmRXPoint" + i.ToString(), typeof(GsmRXPoint));

                // and add it to our list
                this.points.Add(point);

            }
        }
        #endregion
    }
}
