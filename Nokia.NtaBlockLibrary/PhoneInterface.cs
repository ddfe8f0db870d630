/*
 * Turns an NTA block sequence into a DssBlock. NtaBlockRequest walks each item, converts its sub
 * block with ConvertSubBlock and adds the result to a new DssBlock. ConvertSubBlock dispatches on
 * the sub block type and sends the GSM RX AFC calibration type to its own converter.
 */
using System;
using Nokia.NtaBlockLibrary;

namespace Nokia.NtaBlockLibrary
{
    public class DssBlock
    {
        public void AddSubBlock (DssSubBlock sub)
        {
        }
    }

    public class DssSubBlock
    {
    }

    public class PhoneInterface
    {
        /// <summary>
        /// Each item's SubBlock is read through its SubBlockType in ConvertSubBlock, so a null sub
        /// block throws NullReferenceException there; items are added in the order of block.Items.
        /// </summary>
        public void NtaBlockRequest(BlockSequence block)
        {
            DssBlock dssBlock = new DssBlock();

            foreach (BlockItem item in block.Items)
            {
                SubBlock subBlock = item.SubBlock;

                DssSubBlock newDssSubBlock = ConvertSubBlock(subBlock);
                dssBlock.AddSubBlock(newDssSubBlock);
            }
        }

        /// <summary>
        /// Returns null for every sub block type that has no conversion branch, including the
        /// listed cases that only break and the default case.
        /// </summary>
        private static DssSubBlock ConvertSubBlock(SubBlock subBlock)
        {
            DssSubBlock subBlock2 = null;

            switch (subBlock.SubBlockType)
            {
                case SubBlockType.GsmRXAfcCalibRequest:
                    subBlock2 = ConvertGsmRXAfcCalibSubBlock(subBlock);
                    break;
                case SubBlockType.AudioSignalGenerateRequest:
                    break;
                case SubBlockType.GsmRXGainCalibRequest:
                    break;
                case SubBlockType.GsmRXRssiRequest:
                    break;
                case SubBlockType.GsmRXSyncRequest:
                    break;
                case SubBlockType.GsmTXDacRequest:
                    break;
                case SubBlockType.TdScdmaRXGainCalibRequest:
                    break;
                case SubBlockType.TdScdmaRXSyncRequest:
                    break;
                default:
                    break;
            }
            return subBlock2;
        }

        private static DssSubBlock ConvertGsmRXAfcCalibSubBlock(SubBlock subBlock)
        {
            DssSubBlock newSuBlock = null;
            return newSuBlock;
        }

        public BlockResponse GetNtaBlockResponse()
        {
            throw new NotImplementedException();
        }

        public void StoreRXCalibrationValues(BlockResponse calibrationValues)
        {
            throw new NotImplementedException();
        }

    }
}
