namespace Nokia.NtaBlockLibrary
{
	using System;
	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// Summary description for GpsTriggerResponse.
	/// </summary>
	public sealed class GpsRXTriggerResponse: ResponseSubBlock
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of the GpsRXTriggerResponse class.
		/// </summary>
		public GpsRXTriggerResponse()
			: base()
		{
		}

		/// <summary>
		/// Creates a new instance of the GpsRXTriggerResponse class.
		/// </summary>
		public GpsRXTriggerResponse(int status, int info)
			: base(status, info)
		{
		}		
        #endregion

        #region Fields

        /// <summary>
        /// Sub Block Type ID
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Fixed type tag. This class adds no fields of its own, so it carries only the status
            // and info held by the base response.
            get { return SubBlockType.GpsRXTriggerResponse; }
        }
        
        #endregion						

		#region ICloneable Members

        /// <summary>
        /// Clone this object.
        /// </summary>
		/// <returns>A new object containing the cloned data.</returns>
		public override object Clone()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
