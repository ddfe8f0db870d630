/*
 * Holds an LTE TDD RX wait response. Status and info, or band and channel, go to
 * LteResponseSubBlock, and the RSSI value is kept here as a signed 16-bit number that no
 * constructor sets, so it stays zero until assigned.
 */
using System;
namespace Nokia.NtaBlockLibrary
{

    public sealed class LtetddRXWaitResponse : LteResponseSubBlock
    {
        private short rssiValue;

        public LtetddRXWaitResponse()
        {
        }

        public LtetddRXWaitResponse(int status, int info)
            : base(status, info)
        {
        }

        public LtetddRXWaitResponse(LteBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Sub block type
        /// </summary>
        public override NtaBlockLibrary.SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.LtetddRXWaitResponse;
            }
        }

        public override object Clone()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The result of the AGC gain level.
        /// </summary>
        public short RSSIValue
        {
            get
            {
                return rssiValue;
            }
            set
            {
                rssiValue = value;
            }
        }
    }
}
