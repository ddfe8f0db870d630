using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;


namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// This response is sent as a result of the subblock TdScdmaRXSyncRequest
	/// </summary>
	public sealed class TdScdmaRXSyncResponse : ResponseSubBlockData
	{
		public TdScdmaRXSyncResponse()
			: base()
		{ }

		/// <summary>
		/// Carries only status and info. This type has no constructor that takes data words.
		/// </summary>
		public TdScdmaRXSyncResponse(int status, int info) 
            : base(status, info)
        { 
        }

		public override SubBlockType SubBlockType
		{
			get { return SubBlockType.TdScdmaRXSyncResponse; }
		}

    }
}
