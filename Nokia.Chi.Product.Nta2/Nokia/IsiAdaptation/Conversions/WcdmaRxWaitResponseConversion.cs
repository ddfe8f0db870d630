/*
 * Turns a WCDMA RX wait response byte array into a WcdmaRXWaitResponse. ToResponseSublock checks a
 * fixed id and reads the length word. It then reads status, info, band, channel and RSSI at fixed
 * offsets straight into the result. A wrong id is traced and thrown as InvalidDataException.
 */
using System.IO;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
	/// <summary>
	/// WCDMA_RX_WAIT_RESP message converter class
	/// </summary>
	public class WcdmaRxWaitResponseConversion : INta2ResponseSubblockConverter
	{
		/// <summary>
		/// SWBP trace api
		/// </summary>
		private MarvinTraceSource trace;

		/// <summary>
		/// this method converts bytes to subblock
		/// </summary>
		/// <param name="bytes">number(s) which indicate(s) message content.</param>
		/// <returns>resposible subblock</returns>
		public ResponseSubBlock ToResponseSublock( byte[] bytes )
		{
			MethodBase methodBase = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
			this.trace.TraceVerbose( "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name );

			int index = 0;
			ushort subblockId = HelperFunctions.UMsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			// Only 0x1010 is accepted here.
			if( subblockId != ( 0x1010 ) )
			{
				this.trace.TraceError( "In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId );
				throw new InvalidDataException( "Wrong subblock id reseived" );
			}
			ushort messageLength = HelperFunctions.UMsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;

			var wcdmaRxWaitResponse = new WcdmaRXWaitResponse();
			// Status and info are signed words widened to int, so two 0xFF bytes become -1 rather
			// than 65535.
			wcdmaRxWaitResponse.Status = (int)HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			wcdmaRxWaitResponse.Info = (int)HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			// The band goes through ushort before the enum cast, and a value with no named member
			// is kept as is.
			wcdmaRxWaitResponse.RFBand = (WcdmaBand)(ushort)HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			wcdmaRxWaitResponse.Channel = HelperFunctions.UMsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			// RSSI at bytes 12–13 is the last field, and index is not advanced after it, so the
			// array needs at least fourteen bytes or the indexing throws.
			wcdmaRxWaitResponse.RSSIValue = HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );

			return wcdmaRxWaitResponse;

		}	//end convert

	}   //end class

}   //end namespace
