using System;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
	/// <summary>
	/// WCDMA_RX_WAIT_REQ message converter class
	/// </summary>
	public class WcdmaRxWaitRequestConversion : INta2SubblockConverter
	{
		/// <summary>
		/// SWBP traceing api
		/// </summary>
		private MarvinTraceSource trace;

		/// <summary>
		/// This method converts subblock to bytes.
		/// </summary>
		/// <param name="subblock">request subblock object</param>
		/// <returns>Byte array containing the content of the message.</returns>
		public byte[] ToIsiMessage( SubBlock subblock )
		{
			MethodBase methodBase = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
			this.trace.TraceVerbose( "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name );

			// A 4-byte header, five 2-byte fields and two zero bytes make 16 bytes.
			ushort messageSize = 16;
			byte[] bytes = new byte[ messageSize ];

			// Adding to the freshly zeroed array gives the same result as assignment.
			bytes[ 0 ] += HelperFunctions.MsOfWord( 0x100f );	//high in subblock ID
			bytes[ 1 ] += HelperFunctions.LsOfWord( 0x100f );   //low in subblock ID

			bytes[ 2 ] += HelperFunctions.MsOfWord( messageSize );
			bytes[ 3 ] += HelperFunctions.LsOfWord( messageSize );

			// The as operator yields null both for a null subblock and for another subblock type,
			// so either case raises ArgumentNullException after the header is built.
			var wcdmaRxWaitRequest = subblock as WcdmaRXWaitRequest;
			if( wcdmaRxWaitRequest == null )
			{
				throw new ArgumentNullException( "wcdmaRxWaitRequest" );
			}

			bytes[ 4 ] = HelperFunctions.MsOfWord( (ushort)wcdmaRxWaitRequest.RFBand );
			bytes[ 5 ] = HelperFunctions.LsOfWord( (ushort)wcdmaRxWaitRequest.RFBand );

			// Convert.ToUInt16 throws OverflowException for a channel outside 0 to 65535.
			ushort usChannel = System.Convert.ToUInt16( wcdmaRxWaitRequest.Channel );
			bytes[ 6 ] = HelperFunctions.MsOfWord( usChannel );
			bytes[ 7 ] = HelperFunctions.LsOfWord( usChannel );

			bytes[ 8 ] = HelperFunctions.MsOfWord( (ushort)wcdmaRxWaitRequest.RFSignalPath );
			bytes[ 9 ] = HelperFunctions.LsOfWord( (ushort)wcdmaRxWaitRequest.RFSignalPath );

			bytes[ 10 ] = HelperFunctions.MsOfWord( wcdmaRxWaitRequest.TriggerLevel );
			bytes[ 11 ] = HelperFunctions.LsOfWord( wcdmaRxWaitRequest.TriggerLevel );

			bytes[ 12 ] = HelperFunctions.MsOfWord( wcdmaRxWaitRequest.Timeout );
			bytes[ 13 ] = HelperFunctions.LsOfWord( wcdmaRxWaitRequest.Timeout );

			// These two zero bytes keep the message at the declared 16 bytes.
			bytes[ 14 ] = 0;    //filter
			bytes[ 15 ] = 0;    //filter

			return bytes;

		}   //end convert

	}   //end class

}   //end namespace
