/*
 * Tags an LTE RX sync result with its sub block type, while status, info and any data stay in the
 * ResponseSubBlockData base.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class LteRXSyncResponse : ResponseSubBlockData
	{
		public LteRXSyncResponse()
		{
		}

		public LteRXSyncResponse(int status, int info)
			: base(status, info)
		{
		}

		public override NtaBlockLibrary.SubBlockType SubBlockType
		{
			get
			{
				return NtaBlockLibrary.SubBlockType.LteRXSyncResponse;
			}
		}
	}
}
