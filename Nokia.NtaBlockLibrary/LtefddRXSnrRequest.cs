using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Representation of LtefddRXSnrRequest  (inherited from LteSubBlockPoints )
    /// </summary>
    /// <remarks>Summary>Representation of LtefddRXSnrRequest  (inherited from LteSubBlockPoints )<Summary>
    /// <remarks>Summary>Representation of LtefddRXSnrRequest (inherited from LteSubBlockPoints )<Summary>
    /// </remarks>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXSnrRequest : LteSubBlockPoints
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <remarks/>
        public LtefddRXSnrRequest()
            : base()
        {
        }

        /// <summary>
        /// Initializes an instance of LtefddRXSnrRequest with specified data
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LtefddRXSnrRequest with specified data<Summary>
        /// <remarks>Summary>Initializes an instance of LtefddRXSnrRequest with specified data<Summary>
        /// </remarks>
        public LtefddRXSnrRequest(List<LteRXPoint> points)
            : base(points)
        {
        }
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // The point list is held by LteSubBlockPoints. This fixed type is the only thing that
            // sets this request apart from other LTE point-list requests.
            get { return SubBlockType.LtefddRXSnrRequest; }
        }
    
    }
}
