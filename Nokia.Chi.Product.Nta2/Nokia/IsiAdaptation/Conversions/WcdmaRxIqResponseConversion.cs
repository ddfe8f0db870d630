using System.Collections.Generic;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
	/// <summary>
	/// WCDMA_RX_IQ_RESP message converter class
	/// </summary>
	public class WcdmaRxIqResponseConversion : INta2ResponseSubblockConverter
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
			// Only 0x1012 is accepted, and any other id is traced and thrown as
			// InvalidDataException.
			if( subblockId != ( 0x1012 ) )
			{
				this.trace.TraceError( "In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId );
				throw new System.IO.InvalidDataException( "Wrong subblock id reseived" );
			}
			ushort messageLength = HelperFunctions.UMsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			short status = HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			short info = HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			// Band and selection are read as signed words, reinterpreted as ushort and cast to
			// their enums, so a value with no named member still becomes an enum value.
			WcdmaBand rFBand = (WcdmaBand)(ushort)HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			ushort channel = HelperFunctions.UMsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			IQSelect select = (IQSelect)(ushort)HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;
			// The samples start at byte 16, and a negative count reads none.
			short valueCount = HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] );
			index = index + 2;

			System.Collections.Generic.List<short> iValues = new System.Collections.Generic.List<short>();
			System.Collections.Generic.List<short> qValues = new System.Collections.Generic.List<short>();

			if( select == IQSelect.IQ || select == IQSelect.I )
			{
				for( int i = 0; i < valueCount; i++ )
				{
					iValues.Add( HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] ) );
					index = index + 2;
				}
			}

			if( select == IQSelect.IQ || select == IQSelect.Q )
			{
				for( int i = 0; i < valueCount; i++ )
				{
					qValues.Add( HelperFunctions.MsLsToWord( bytes[ index ], bytes[ index + 1 ] ) );
					index = index + 2;
				}
			}

			var wcdmaRxIqResponse = new WcdmaRXIqResponse( rFBand, channel, select, iValues, qValues );
			wcdmaRxIqResponse.Status = status;
			wcdmaRxIqResponse.Info = info;
			return wcdmaRxIqResponse;

		}   //end convert

	}   //end class

}   //end namespace
