/*
 * WLAN TX power response holding two detected power values alongside ResponseSubBlock's status and
 * info. Clone throws NotImplementedException.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{ 
	public sealed class WlanTXPowerResponse: ResponseSubBlock
							
    {
        short detectedPower;
        short detectedPower2nd;


        // A constructor used when serializing from a file.
        /// <summary>
        /// Needed for serialization
        /// </summary>
        public WlanTXPowerResponse()
            : base()
        {
        }

        /// <summary>
        /// Chains implicitly to the parameterless base constructor; DetectedPower2nd stays 0.
        /// </summary>
        public WlanTXPowerResponse(short detectedPower)
        {
            this.DetectedPower = detectedPower;
        }

        public WlanTXPowerResponse(int status, int info)
            : base(status, info)
        {
        }


        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WlanTXPowerResponse;
            }
        }
	
	
	
    public short DetectedPower
	{
	    get
	    {
		    return detectedPower;
	    }
	    set
	    {
		    detectedPower = value;
	    }
    }

    /// <summary>
    /// No constructor sets this value; it changes only through this property.
    /// </summary>
    public short DetectedPower2nd
	{
	    get
	    {
		    return detectedPower2nd;
	    }
	    set
	    {
		    detectedPower2nd = value;
	    }
    }


    public override object Clone()
    {
         throw new System.NotImplementedException();
    }
    }
}
