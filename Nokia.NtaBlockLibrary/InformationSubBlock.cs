/*
 * Holds an information sub-block: a count of embedded sub-blocks limited to 2, a data size, a
 * debug text and the raw bytes of those sub-blocks. The count, size and byte array are stored
 * independently, so DataSize and NumberOfSubBlocks need not match SubBlocks.Length.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    public sealed class InformationSubBlock : SubBlock
    {
        private ushort numberOfSubBlocks;
        private ushort dataSize;
        private string debugData;
        /// <summary>
        /// Starts as an empty array, and the setter below also accepts null.
        /// </summary>
        byte[] subBlocks = new byte[0];

        public InformationSubBlock() { }

        public InformationSubBlock(ushort numberOfSubBlocks, ushort dataSize, string debugData, byte[] subBlocks)
        {
            // This is assigned first, so a count above 2 throws before any other field is set.
            NumberOfSubBlocks = numberOfSubBlocks;
            DataSize = dataSize;
            DebugData = debugData;
            SubBlocks = subBlocks;
        }

        public override SubBlockType SubBlockType { get { return SubBlockType.InformationSubBlock; } }
        public override Object Clone() { throw new System.NotImplementedException(); }

        public ushort NumberOfSubBlocks
        {
            get { return numberOfSubBlocks; }
            set
            {
                if (value > 2)
                {
                    throw new NotSupportedException("Number of SubBlocks can not be more than 2.");

                }
                numberOfSubBlocks = value;
            }
        }
        public ushort DataSize { get { return this.dataSize; } set { dataSize = value; } }
        public string DebugData { get { return debugData; } set { debugData = value; } }
        public byte[] SubBlocks { get { return subBlocks; } set { subBlocks = value; } }
    }
}
