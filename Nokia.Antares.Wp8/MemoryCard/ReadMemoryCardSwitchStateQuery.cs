/*
 * Reads the memory card switch state in test mode and maps it to MemoryCardSwitchStatus. It asks
 * the connections interface for switch 2048, then scans the returned array for the entry with that
 * id. If no entry matches, it throws DeviceTestResponseException.
 */
using System;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Connections;

namespace Nokia.Antares.Wp8.MemoryCard
{
    /// <summary>
    /// A query to read memory card switch state.
    /// </summary>
    [PhoneMode(PhoneMode.Test), Wp8Contract]
    public sealed class ReadMemoryCardSwitchStateQuery : Query<MemoryCardSwitchStatus>
    {
        #region Variables

        // ReSharper disable once UnassignedField.Compiler
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>
        /// Returns the result of the query.
        /// </returns>
        /// <exception cref="Nokia.Antares.Wp8.Exception.DeviceTestResponseException"></exception>
        protected override MemoryCardSwitchStatus ExecuteCore()
        {
            IChiConnections chiConnections;
            using (this.Factory.Create(out chiConnections))
            {
                SwitchStateInfoStruct[] switchStateInfoStructArray = chiConnections.SwitchStateRead(2048);
                foreach (SwitchStateInfoStruct switchStateInfoStruct in switchStateInfoStructArray)
                {
                    if (switchStateInfoStruct.SwitchId == (short)2048)
                    {
                        // A true Status maps to Set and false maps to NotSet; the first matching
                        // entry decides the result.
                        return switchStateInfoStruct.Status ? MemoryCardSwitchStatus.Set : MemoryCardSwitchStatus.NotSet;
                    }
                }
                // Reached when no entry carries the switch id, including when the array is empty.
                throw new DeviceTestResponseException("Memory card switch status reading failed. Check first if this functionality is supported!");
            }
        }

        #endregion
    }
}
