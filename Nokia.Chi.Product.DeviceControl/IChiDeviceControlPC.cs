using System;
using System.Collections.Generic;

namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// Both ChangeDeviceEnoswState overloads document the same return codes. The DeviceMode
    /// overload takes the enum's integer values, for example Flash is 20. The returned 255 means a
    /// previous change is not finalised. It is a status code, not a DeviceMode, even though
    /// ModeTransitionOngoing is also 255. Implementations must also satisfy initialise and release.
    /// </summary>
    public interface IChiDeviceControlPC : IInitializable, IReleasable 
    {
        /// <summary>
        /// Gets or sets the timeout value for configure command.
        /// </summary>
        /// <value>
        /// The configure timeout value.
        /// </value>
        TimeSpan ConfigureTimeout { get; set; }

        /// <summary>
        /// Read the current device state.
        /// </summary>
        /// <returns><see cref="Nokia.Chi.Product.DeviceControl.DeviceState">Device State</see></returns>
        DeviceState ReadDeviceState();

        /// <summary>
        /// Request device state change.
        /// </summary>
        /// <param name="state">Requested device state</param>
        /// <returns>
        /// 0 for success
        /// 1 for flash not permitted
        /// 2 for state not supported
        /// 101 for NVD read failed
        /// 102 for NVD write failed
        /// 103 for task creation failed
        /// 104 for semaphore creation failed
        /// 255 for previous state change not finalized
        /// 253 for no sims present
        /// 254 for sim set in tester mode
        /// </returns>
        int ChangeDeviceEnoswState(int state);

        /// <summary>
        /// Request device state change.
        /// </summary>
        /// <param name="state">Requested device state</param>
        /// <returns>
        /// 0 for success
        /// 1 for flash not permitted
        /// 2 for state not supported
        /// 101 for NVD read failed
        /// 102 for NVD write failed
        /// 103 for task creation failed
        /// 104 for semaphore creation failed
        /// 255 for previous state change not finalized
        /// 253 for no sims present
        /// 254 for sim set in tester mode
        /// </returns>
        int ChangeDeviceEnoswState(DeviceMode state);

        /// <summary>
        /// Returns current device mode.
        /// </summary>
        /// <returns>
        /// Device mode.
        /// </returns>
        DeviceMode GetDeviceEnoswState();

        /// <summary>
        /// Start CPU stress Test
        /// </summary>
        /// <returns>
        /// 0 for success
        /// 101 for Fail
        /// </returns>
        int CpuStressTestStart(uint threadCnt, uint maxTime);

        /// <summary>
        /// Stop CPU stress Test
        /// </summary>
        /// <returns>
        /// 0 for success
        /// 101 for Fail
        /// </returns>
        int CpuStressTestStop();

        /// <summary>
        /// Read Thermal Zones
        /// </summary>
        /// <returns>Thermal Zone information</returns>
        List<ThermalZone> ReadThermalZones();

    }
}
