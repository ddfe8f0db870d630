/*
 * Marks an LTE TDD transmit alignment response. Four constructors pass the ushort data list, the
 * status and info codes, or both to the base class, and only the sub-block type is added here.
 */
using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    // LTE TD TX aligment response
    public sealed class LtetddTXAlignResponse : ResponseSubBlockData
    {
        public LtetddTXAlignResponse() { }
        public LtetddTXAlignResponse(List<ushort> data)
            : base(data) { }

        public LtetddTXAlignResponse(int status, int info, List<ushort> data) 
            : base(status, info, data) { }
        public LtetddTXAlignResponse(int status, int info) 
            : base(status, info) { }

        public override SubBlockType SubBlockType { get { return SubBlockType.LtetddTXAlignResponse; } }
        public override Object Clone() { throw new System.NotImplementedException(); }
    }
}
