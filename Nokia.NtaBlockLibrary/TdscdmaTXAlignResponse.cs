/*
 * Carries the outcome of a TD-SCDMA TX alignment: status, info and a list of 16-bit values passed
 * to the ResponseSubBlockData base, tagged with the TdscdmaTXAlignResponse sub block type.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
	public sealed class TdscdmaTXAlignResponse : ResponseSubBlockData
	{
		List<UInt16> data = new List<UInt16>();

		public TdscdmaTXAlignResponse()
		{
		}

        public TdscdmaTXAlignResponse(List<UInt16> data) : base(data)
		{
		}

        public TdscdmaTXAlignResponse(int status, int info, List<UInt16> data)
            : base(status, info, data)
		{   
		}

		public TdscdmaTXAlignResponse(int status, int info)
			: base(status,info)
		{
		}

		public override SubBlockType SubBlockType
		{
			get
			{
                return NtaBlockLibrary.SubBlockType.TdscdmaTXAlignResponse;
			}
		}

		public override object Clone()
		{
			throw new NotImplementedException();
		}
	}
}
