using System;

namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// Response sub-block for ending a call. It adds no fields, so only the status and info codes
	/// from ResponseSubBlock are carried.
	/// </summary>
	public sealed class EndCallResponse : ResponseSubBlock
	{
		/// <summary>
		/// Creates a new <see cref="EndCallResponse" /> with <see cref="SubBlockType">SubBlockType</see>
		/// set to <see cref="SubBlockType.EndCallResponse">SubBlockType.EndCallResponse</see>.
		/// </summary>
		public EndCallResponse()
		{
		}

		/// <summary>
		/// Creates a new <see cref="EndCallResponse" /> with the <see cref="ResponseSubBlock.Status">Status</see>
		/// and <see cref="ResponseSubBlock.Status">Info</see> response codes.
		/// </summary>
		/// <param name="status">The Status response code.</param>
		/// <param name="info">The Info response code.</param>
		public EndCallResponse(int status, int info) : base(status, info)
		{
		}

		/// <summary>
		/// Gets the SubBlock Type field.
		/// </summary>
		public override SubBlockType SubBlockType
		{
			// The type is fixed, whichever constructor built the instance.
			get { return NtaBlockLibrary.SubBlockType.EndCallResponse; }
		}
	}
}
