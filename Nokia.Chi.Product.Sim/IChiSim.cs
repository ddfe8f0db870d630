using System;

namespace Nokia.Chi.Product.Sim
{
    /// <summary>
    /// SIM card tests.
    /// </summary>
    public interface IChiSim : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets the timeout for responses.
        /// </summary>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Tells whether a SIM card is inserted.
        /// </summary>
        /// <param name="slotNumber">The SIM slot (1 or 2).</param>
        /// <param name="ifType">The SIM interface type.</param>
        /// <returns>True if a SIM card is inserted.</returns>
        bool IsSimInserted(int slotNumber, int ifType);

        /// <summary>
        /// Reads the status of the SIM card in a slot.
        /// </summary>
        /// <param name="slotNumber">The SIM slot (1 or 2).</param>
        /// <param name="ifType">The SIM interface type.</param>
        /// <returns>0 for a working SIM card, else the device's error code.</returns>
        int GetDualSimStatus(int slotNumber, int ifType);

        /// <summary>
        /// Runs the SIM NFC (single wire protocol) test.
        /// </summary>
        /// <returns>True if the test passed.</returns>
        bool SimNfcTest();
    }
}
