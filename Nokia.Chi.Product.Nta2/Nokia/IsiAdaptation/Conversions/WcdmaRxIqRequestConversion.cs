using System;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
	/// <summary>
	/// WCDMA_RX_IQ_REQ message converter class
	/// </summary>
	public class WcdmaRxIqRequestConversion : INta2SubblockConverter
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

			// The layout is fixed: a 4-byte header plus six 2-byte fields, 16 bytes in all.
			ushort messageSize = 16;
			byte[] bytes = new byte[ messageSize ];

			// The new array starts zeroed, so += here stores the same value as plain assignment.
			bytes[ 0 ] += HelperFunctions.MsOfWord( 0x1011 );	//high in subblock ID
			bytes[ 1 ] += HelperFunctions.LsOfWord( 0x1011 );   //low in subblock ID

			bytes[ 2 ] += HelperFunctions.MsOfWord( messageSize );
			bytes[ 3 ] += HelperFunctions.LsOfWord( messageSize );

			// The header is already written by this point. A null subblock and a subblock of
			// another type both fail this test and raise ArgumentNullException.
			var wcdmaRXIqRequest = subblock as WcdmaRXIqRequest;
			if( wcdmaRXIqRequest == null )
			{
				throw new ArgumentNullException( "wcdmaRXIqRequest" );
			}

			//Status and Info Field Shall Not Be Used In Request
			bytes[ 4 ] = HelperFunctions.MsOfWord( (ushort)wcdmaRXIqRequest.RFBand );
			bytes[ 5 ] = HelperFunctions.LsOfWord( (ushort)wcdmaRXIqRequest.RFBand );

			// Convert.ToUInt16 throws OverflowException for a channel outside 0 to 65535.
			ushort usChannel = System.Convert.ToUInt16( wcdmaRXIqRequest.Channel );
			bytes[ 6 ] = HelperFunctions.MsOfWord( usChannel );
			bytes[ 7 ] = HelperFunctions.LsOfWord( usChannel );

			bytes[ 8 ] = HelperFunctions.MsOfWord( (ushort)wcdmaRXIqRequest.RFSignalPath );
			bytes[ 9 ] = HelperFunctions.LsOfWord( (ushort)wcdmaRXIqRequest.RFSignalPath );

			bytes[ 10 ] = HelperFunctions.MsOfWord( wcdmaRXIqRequest.Duration );
			bytes[ 11 ] = HelperFunctions.LsOfWord( wcdmaRXIqRequest.Duration );

			bytes[ 12 ] = HelperFunctions.MsOfWord( (ushort)wcdmaRXIqRequest.IQSelect );
			bytes[ 13 ] = HelperFunctions.LsOfWord( (ushort)wcdmaRXIqRequest.IQSelect );

			bytes[ 14 ] = HelperFunctions.MsOfWord( wcdmaRXIqRequest.ExpectedLevel );
			bytes[ 15 ] = HelperFunctions.LsOfWord( wcdmaRXIqRequest.ExpectedLevel );

			return bytes;

		}   //end convert

	}   //end class

}   //end namespace
