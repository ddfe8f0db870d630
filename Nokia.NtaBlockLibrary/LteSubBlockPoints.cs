/*
 * Base for subblocks that carry a list of LTE RX points, exposed through Points with a derived
 * count that is left out of XML serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public abstract class LteSubBlockPoints : SubBlock
    {
        public LteSubBlockPoints()
        {
        }

        public LteSubBlockPoints(List<LteRXPoint> points)
        {
            this.points = points;   
        }
        /// <summary>
        /// Field initializers run before constructor bodies, so the parameterless constructor
        /// leaves an empty list here and the list constructor replaces it.
        /// </summary>
        private List<LteRXPoint> points = new List<LteRXPoint>();

        [UISupport.PropertyOrder(2)]
        [Description("List of Lte RX Points")]
        [Editor(typeof(UISupport.CustomCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<LteRXPoint> Points
        {
            set { points = value; }
            get { return points; }
        }

        /// <summary>
        /// Reflects the number of configured LTE points
        /// </summary>
        [UISupport.PropertyOrder(1)]
        [XmlIgnore]
        [Description("Number of configured LTE points")]
        public ushort NumberOfPoints
        {
            // Casting to ushort keeps the low 16 bits, so 65,536 points would read as 0.
            get { return (ushort)(points.Count); }
        }
    }
}
