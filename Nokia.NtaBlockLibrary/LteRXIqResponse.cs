namespace Nokia.NtaBlockLibrary
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using Nokia.NtaBlockLibrary.UISupport;
	using Nokia.NtaBlockLibrary.Utility;

    /// <summary>
    /// Contains the complex I/Q samples for a requested complex I/Q signal in a specific LTE radio frame.
    /// NOTE! Maximum response data is 100.000 complex I/Q samples
    /// </summary>
	public sealed class LteRXIqResponse : LteResponseSubBlock
	{
		#region construction

		/// <summary>
		/// Creates a new instance of the LteRXIqResponse class
		/// </summary>
		public LteRXIqResponse()
			: base()
		{			
		}

		/// <summary>
		/// Creates a new instance of the LteRXIqResponse class
		/// </summary>
		public LteRXIqResponse(int status, int info)
			: base(status, info)
		{
		}

		/// <summary>
		/// Creates a new instance of the LteRXIqResponse class
		/// </summary>
		public LteRXIqResponse(LteBand rfBand, ushort channel, LteSubFrames sFActivity, List<Int16> i_sf1, List<Int16> q_sf1, List<Int16> i_sf2, List<Int16> q_sf2, List<Int16> i_sf3, List<Int16> q_sf3, List<Int16> i_sf4, List<Int16> q_sf4, List<Int16> i_sf5, List<Int16> q_sf5, List<Int16> i_sf6, List<Int16> q_sf6, List<Int16> i_sf7, List<Int16> q_sf7, List<Int16> i_sf8, List<Int16> q_sf8, List<Int16> i_sf9, List<Int16> q_sf9, List<Int16> i_sf10, List<Int16> q_sf10)
			: base(rfBand, channel)
		{
			this.SFActivity = sFActivity;
			this.I_sf1 = i_sf1;
			this.Q_sf1 = q_sf1;
			this.I_sf2 = i_sf2;
			this.Q_sf2 = q_sf2;
			this.I_sf3 = i_sf3;
			this.Q_sf3 = q_sf3;
			this.I_sf4 = i_sf4;
			this.Q_sf4 = q_sf4;
			this.I_sf5 = i_sf5;
			this.Q_sf5 = q_sf5;
			this.I_sf6 = i_sf6;
			this.Q_sf6 = q_sf6;
			this.I_sf7 = i_sf7;
			this.Q_sf7 = q_sf7;
			this.I_sf8 = i_sf8;
			this.Q_sf8 = q_sf8;
			this.I_sf9 = i_sf9;
			this.Q_sf9 = q_sf9;
			this.I_sf10 = i_sf10;
			this.Q_sf10 = q_sf10;
		}
		#endregion

		#region fields

		/// <summary>
		/// Sub Block Type ID
		/// </summary>
		public override SubBlockType SubBlockType
		{
			// Fixed tag identifying this response type.
			get { return SubBlockType.LteRXIqResponse; }
		}

		/// <summary>
		/// Part of a Power Measurement Request
		/// Declares which radio frames to be made measurment on
		/// </summary>
		private LteSubFrames sFActivity;

		/// <summary>
		/// Part of a Power Measurement Request
		/// Declares which radio frames to be made measurment on
		/// </summary>
		public LteSubFrames SFActivity
		{
			// Plain field access; nothing checks that the flags agree with which lists hold
			// samples.
			get { return this.sFActivity; }
			// Any flag combination is accepted as given.
			set { this.sFActivity = value; }
		}

		/// <summary>
		/// Vector length
		/// </summary>
		public ushort VectorLength
		{
			get { return (this.i_sf1 == null ? (ushort)0 : (ushort)this.i_sf1.Count); }
		}

		/// <summary>
		/// IQ Select
		/// </summary>
		public IQSelect IQSelect { get; set; }

		/// <summary>
		/// In-phase samples in radio frame i
		/// </summary>
		private List<short> i_sf1;

		/// <summary>
		/// In-phase samples in radio frame i
		/// </summary>
		public List<short> I_sf1
		{
			// Replacing I_sf1 also changes VectorLength.
			get { return this.i_sf1; }
			set { this.i_sf1 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+1
		/// </summary>
		private List<short> i_sf2;

		/// <summary>
		/// In-phase samples in radio frame i+1
		/// </summary>
		public List<short> I_sf2
		{
			// Like every sample list here, null is accepted and nothing checks it. Sub frames 9
			// and 10 use auto-properties instead of backing fields, with the same behaviour.
			get { return this.i_sf2; }
			set { this.i_sf2 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+2
		/// </summary>
		private List<short> i_sf3;

		/// <summary>
		/// In-phase samples in radio frame i+2
		/// </summary>
		public List<short> I_sf3
		{
			get { return this.i_sf3; }
			set { this.i_sf3 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+3
		/// </summary>
		private List<short> i_sf4;

		/// <summary>
		/// In-phase samples in radio frame i+3
		/// </summary>
		public List<short> I_sf4
		{
			get { return this.i_sf4; }
			set { this.i_sf4 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+4
		/// </summary>
		private List<short> i_sf5;

		/// <summary>
		/// In-phase samples in radio frame i+4
		/// </summary>
		public List<short> I_sf5
		{
			get { return this.i_sf5; }
			set { this.i_sf5 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+5
		/// </summary>
		private List<short> i_sf6;

		/// <summary>
		/// In-phase samples in radio frame i+5
		/// </summary>
		public List<short> I_sf6
		{
			get { return this.i_sf6; }
			set { this.i_sf6 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+6
		/// </summary>
		private List<short> i_sf7;

		/// <summary>
		/// In-phase samples in radio frame i+6
		/// </summary>
		public List<short> I_sf7
		{
			get { return this.i_sf7; }
			set { this.i_sf7 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+7
		/// </summary>
		private List<short> i_sf8;

		/// <summary>
		/// In-phase samples in radio frame i+7
		/// </summary>
		public List<short> I_sf8
		{
			get { return this.i_sf8; }
			set { this.i_sf8 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i
		/// </summary>
		private List<short> q_sf1;

		/// <summary>
		/// Quadrature samples in radio frame i
		/// </summary>
		public List<short> Q_sf1
		{
			// Q_sf1 plays no part in VectorLength, so a length that differs from I_sf1 goes
			// unnoticed.
			get { return this.q_sf1; }
			set { this.q_sf1 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i+1
		/// </summary>
		private List<short> q_sf2;

		/// <summary>
		/// Quadrature samples in radio frame i+1
		/// </summary>
		public List<short> Q_sf2
		{
			get { return this.q_sf2; }
			set { this.q_sf2 = value; }
		}
		
		/// <summary>
		/// Quadrature samples in radio frame i+2
		/// </summary>
		private List<short> q_sf3;

		/// <summary>
		/// Quadrature samples in radio frame i+2
		/// </summary>
		public List<short> Q_sf3
		{
			get { return this.q_sf3; }
			set { this.q_sf3 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i+3
		/// </summary>
		private List<short> q_sf4;

		/// <summary>
		/// Quadrature samples in radio frame i+3
		/// </summary>
		public List<short> Q_sf4
		{
			get { return this.q_sf4; }
			set { this.q_sf4 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i+4
		/// </summary>
		private List<short> q_sf5;

		/// <summary>
		/// Quadrature samples in radio frame i+4
		/// </summary>
		public List<short> Q_sf5
		{
			get { return this.q_sf5; }
			set { this.q_sf5 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i+5
		/// </summary>
		private List<short> q_sf6;

		/// <summary>
		/// Quadrature samples in radio frame i+5
		/// </summary>
		public List<short> Q_sf6
		{
			get { return this.q_sf6; }
			set { this.q_sf6 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i+6
		/// </summary>
		private List<short> q_sf7;

		/// <summary>
		/// Quadrature samples in radio frame i+6
		/// </summary>
		public List<short> Q_sf7
		{
			get { return this.q_sf7; }
			set { this.q_sf7 = value; }
		}

		/// <summary>
		/// Quadrature samples in radio frame i+7
		/// </summary>
		private List<short> q_sf8;

		/// <summary>
		/// Quadrature samples in radio frame i+7
		/// </summary>
		public List<short> Q_sf8
		{
			get { return this.q_sf8; }
			set { this.q_sf8 = value; }
		}

		/// <summary>
		/// In-phase samples in radio frame i+8
		/// </summary>
		public List<short> I_sf9 { get; set; }

		/// <summary>
		/// Quadrature samples in radio frame i+8
		/// </summary>
		public List<short> Q_sf9 { get; set; }

		/// <summary>
		/// In-phase samples in radio frame i+9
		/// </summary>
		public List<short> I_sf10 { get; set; }

		/// <summary>
		/// Quadrature samples in radio frame i+9
		/// </summary>
		public List<short> Q_sf10 { get; set; }

		#endregion
    }
}
