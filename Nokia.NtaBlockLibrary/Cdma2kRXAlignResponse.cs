/*
 * Defines a response sub-block that passes status and info unchanged to ResponseSubBlockData and
 * identifies itself with the fixed SubBlockType.Cdma2kRXAlignResponse tag. The parameterless
 * constructor relies on the base default constructor.
 */
using System;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
//Cdma2kRXAlignResponse.cs

namespace Nokia.NtaBlockLibrary
{
    public sealed class Cdma2kRXAlignResponse : ResponseSubBlockData
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Cdma2kRXAlignResponse()
        {
        }

        public Cdma2kRXAlignResponse(int status, int info)
            : base(status, info)
        { }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXAlignResponse; }
        }

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
