namespace Nokia.NtaBlockLibrary 
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using Nokia.NtaBlockLibrary.UISupport;

    /// <summary>
    /// ResponseSubBlock class.
    /// </summary>
    public abstract class ResponseSubBlockData : ResponseSubBlock
    {
        /// <summary>
        /// Starts as an empty list, so DataLength is 0 after the parameterless and (status, info)
        /// constructors.
        /// </summary>
        private List<ushort> data = new List<ushort>();

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseSubBlockData"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        protected ResponseSubBlockData(List<ushort> data)
        {
            // Stores the caller's list itself, not a copy. If null is passed, DataLength throws a
            // NullReferenceException when read.
            this.Data = data;
        }
				
        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseSubBlockData"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        protected ResponseSubBlockData(int status, int info)
            : base(status, info)
		    {
		    }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseSubBlockData"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        /// <param name="data">The data.</param>
        protected ResponseSubBlockData(int status, int info, List<ushort> data)
            : base(status, info)
        {
            // This constructor passes status and info to the base and then replaces the default
            // empty list with the caller's list.
            this.Data = data;
		    }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseSubBlockData"/> class.
        /// </summary>
        public ResponseSubBlockData()
		    {
		    }
				
        #endregion		

        #region Fields

        public ushort DataLength
        {
            // The count is truncated to 16 bits. For example, 65536 items report 0 and 70000 items
            // report 4464.
            get { return ((ushort)this.data.Count); }
        }

        /// <summary>
        /// Get and set hand the same list instance back and forth, so later changes made by the
        /// caller show up here.
        /// </summary>
        public List<ushort> Data
        {
            get { return this.data; }
            set { this.data = value; }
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
