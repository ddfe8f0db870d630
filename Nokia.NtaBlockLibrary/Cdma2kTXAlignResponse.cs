/*
 * Carries the outcome of a CDMA2000 TX alignment: an optional status and info pair plus a list of
 * 16-bit values, all held by the ResponseSubBlockData base and tagged with the
 * Cdma2kTXAlignResponse sub block type.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
	public sealed class Cdma2kTXAlignResponse : ResponseSubBlockData
	{
		public Cdma2kTXAlignResponse()
		{
		}

        public Cdma2kTXAlignResponse(List<ushort> data)
            : base(data)
		{
		}

        public Cdma2kTXAlignResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
		{   
		}

		public Cdma2kTXAlignResponse(int status, int info)
			: base(status,info)
		{
		}

        public override SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.Cdma2kTXAlignResponse;
            }
        }

		public override object Clone()
		{
			throw new NotImplementedException();
		}
	}
}
