using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class GsmRXIqResponse : GsmResponseSubBlock
    {
        GsmTimeSlots tSActivity;
        List<Int16> i_ts1;
        List<Int16> q_ts1;
        List<Int16> i_ts2;
        List<Int16> q_ts2;
        List<Int16> i_ts3;
        List<Int16> q_ts3;
        List<Int16> i_ts4;
        List<Int16> q_ts4;
        List<Int16> i_ts5;
        List<Int16> q_ts5;
        List<Int16> i_ts6;
        List<Int16> q_ts6;
        List<Int16> i_ts7;
        List<Int16> q_ts7;
        List<Int16> i_ts8;
        List<Int16> q_ts8;






        // Consructors 

        // A constructor used when serializing from a file.
        /// <summary>
        /// Needed for serialization
        /// </summary>
        public GsmRXIqResponse()
            : base()
        {
        }

        /// <summary>
        /// Only status and info are set; every list stays null, so VectorLength reads 0.
        /// </summary>
        public GsmRXIqResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// A simple constructor
        /// </summary>
        ///
        public GsmRXIqResponse(GsmBand rfBand, ushort channel, GsmTimeSlots tSActivity
                    , List<Int16> i_ts1, List<Int16> q_ts1
                    , List<Int16> i_ts2, List<Int16> q_ts2
                    , List<Int16> i_ts3, List<Int16> q_ts3
                    , List<Int16> i_ts4, List<Int16> q_ts4
                    , List<Int16> i_ts5, List<Int16> q_ts5
                    , List<Int16> i_ts6, List<Int16> q_ts6
                    , List<Int16> i_ts7, List<Int16> q_ts7
                    , List<Int16> i_ts8, List<Int16> q_ts8
         )
            : base(rfBand, channel)    
        {
            // Reading i_ts1.Count makes a null i_ts1 throw NullReferenceException before any field
            // is set; the other fifteen lists may be null.
            int vectorLength = i_ts1.Count;

            // Lists are stored by reference, not copied, so later changes the caller makes to a
            // list show up in this response.
            this.TSActivity = tSActivity;
            this.I_ts1 = i_ts1;
            this.Q_ts1 = q_ts1;
            this.I_ts2 = i_ts2;
            this.Q_ts2 = q_ts2;
            this.I_ts3 = i_ts3;
            this.Q_ts3 = q_ts3;
            this.I_ts4 = i_ts4;
            this.Q_ts4 = q_ts4;
            this.I_ts5 = i_ts5;
            this.Q_ts5 = q_ts5;
            this.I_ts6 = i_ts6;
            this.Q_ts6 = q_ts6;
            this.I_ts7 = i_ts7;
            this.Q_ts7 = q_ts7;
            this.I_ts8 = i_ts8;
            this.Q_ts8 = q_ts8;
        }

        // Properties

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.GsmRXIqResponse;
            }
        }

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }



        /// <summary>
        /// Unlike GsmRXIqRequest, the mask is not routed through a short here, so XmlSerializer
        /// writes the enum value directly.
        /// </summary>
        public GsmTimeSlots TSActivity
        {
            get
            {
                return tSActivity;
            }

            set
            {
                tSActivity = value;
            }
        }




        /// <summary>
        /// Read-only and computed from i_ts1 alone, so XmlSerializer does not write it. A null
        /// i_ts1 gives 0, and a count above 65535 wraps: 65536 elements give 0.
        /// </summary>
        public UInt16 VectorLength
        {
            get
            {
                return i_ts1 == null ? (UInt16)0 : (UInt16)i_ts1.Count;
            }
   
        }


        /// <summary>
        /// Replacing this list also changes VectorLength.
        /// </summary>
        public List<Int16> I_ts1
        {
            get
            {
                return i_ts1;
            }

            set
            {
                i_ts1 = value;
            }
        }

        /// <summary>
        /// I_ts2 to I_ts8 and all Q_ts properties are plain reference holders; replacing one leaves
        /// the others and VectorLength untouched.
        /// </summary>
        public List<Int16> I_ts2
        {
            get
            {
                return i_ts2;
            }

            set
            {
                i_ts2 = value;
            }
        }

        public List<Int16> I_ts3
        {
            get
            {
                return i_ts3;
            }

            set
            {
                i_ts3 = value;
            }
        }

        public List<Int16> I_ts4
        {
            get
            {
                return i_ts4;
            }

            set
            {
                i_ts4 = value;
            }
        }

        public List<Int16> I_ts5
        {
            get
            {
                return i_ts5;
            }

            set
            {
                i_ts5 = value;
            }
        }

        public List<Int16> I_ts6
        {
            get
            {
                return i_ts6;
            }

            set
            {
                i_ts6 = value;
            }
        }

        public List<Int16> I_ts7
        {
            get
            {
                return i_ts7;
            }

            set
            {
                i_ts7 = value;
            }
        }

        public List<Int16> I_ts8
        {
            get
            {
                return i_ts8;
            }

            set
            {
                i_ts8 = value;
            }
        }

        /// <summary>
        /// Q_tsN pairs with I_tsN of the same slot number.
        /// </summary>
        public List<Int16> Q_ts1
        {
            get
            {
                return q_ts1;
            }

            set
            {
                q_ts1 = value;
            }
        }

        public List<Int16> Q_ts2
        {
            get
            {
                return q_ts2;
            }

            set
            {
                q_ts2 = value;
            }
        }

        public List<Int16> Q_ts3
        {
            get
            {
                return q_ts3;
            }

            set
            {
                q_ts3 = value;
            }
        }

        public List<Int16> Q_ts4
        {
            get
            {
                return q_ts4;
            }

            set
            {
                q_ts4 = value;
            }
        }

        public List<Int16> Q_ts5
        {
            get
            {
                return q_ts5;
            }

            set
            {
                q_ts5 = value;
            }
        }

        public List<Int16> Q_ts6
        {
            get
            {
                return q_ts6;
            }

            set
            {
                q_ts6 = value;
            }
        }

        public List<Int16> Q_ts7
        {
            get
            {
                return q_ts7;
            }

            set
            {
                q_ts7 = value;
            }
        }

        public List<Int16> Q_ts8
        {
            get
            {
                return q_ts8;
            }

            set
            {
                q_ts8 = value;
            }
        }
    }
}
