using System;
using System.Linq;

namespace Nokia.WindowsPhone8.Definitions.OperatingMode
{
    /// <summary>
    /// Each mode has two VID/PID pairs, a plain one and a "Blue" one, in two text formats.
    /// </summary>
    public static class WindowsPhone8ProductOperatingModeConverter
    {
        /// <summary>
        /// Maps VID and PID to product operating mode / uMode.
        /// </summary>
        /// <param name="deviceInstanceId">USB device instance Id.</param>
        /// <returns>WindowsPhone8ProductOperatingMode</returns>
        public static WindowsPhone8ProductOperatingMode MapVidAndPid(string deviceInstanceId)
        {
            // Contains is ordinal and case-sensitive, so a lowercase "vid_0421&pid_0660" maps to
            // Undefined. A null id throws.
            if (deviceInstanceId.Contains("VID_0421&PID_0660")
                || deviceInstanceId.Contains("VID_0421&PID_0713"))
            {
                return WindowsPhone8ProductOperatingMode.Test;
            }
            else if (deviceInstanceId.Contains("VID_0421&PID_0661")
                    || deviceInstanceId.Contains("VID_0421&PID_06FC"))
            {
                return WindowsPhone8ProductOperatingMode.Normal;
            }
            else if (deviceInstanceId.Contains("VID_0421&PID_066E")
                    || deviceInstanceId.Contains("VID_0421&PID_0714"))
            {
                return WindowsPhone8ProductOperatingMode.Uefi;
            }
            else
            {
                // Ids with no known pair give Undefined rather than throwing.
                return WindowsPhone8ProductOperatingMode.Undefined;
            }
        }

        /// <summary>
        /// Maps USB Product identification string PID value to proper product operating mode enumeration value.
        /// </summary>
        /// <param name="pidString">PID string from USB Product identification.</param>
        /// <returns>WindowsPhone8ProductOperatingMode</returns>
        public static WindowsPhone8ProductOperatingMode MapProductIdentificationPidToMode(string pidString)
        {
            // Expects the space-separated form, not the "VID_...&PID_..." form. Output of
            // MapModeToVidAndPid or MapModeToVidAndPidBlue maps back to the same mode, e.g. Test
            // gives "0421 0660", which gives Test.
            if (pidString.Contains("0421 0660")
                || pidString.Contains("0421 0713"))
            {
                return WindowsPhone8ProductOperatingMode.Test;
            }
            else if (pidString.Contains("0421 0661")
                    || pidString.Contains("0421 06FC"))
            {
                return WindowsPhone8ProductOperatingMode.Normal;
            }
            else if (pidString.Contains("0421 066E")
                    || pidString.Contains("0421 0714"))
            {
                return WindowsPhone8ProductOperatingMode.Uefi;
            }
            else
            {
                return WindowsPhone8ProductOperatingMode.Undefined;
            }
        }

        /// <summary>
        /// Maps product operating mode / uMode to Vid and Pid.
        /// </summary>
        /// <param name="mode">WindowsPhone8ProductOperatingMode</param>
        /// <returns>Vid and Pid as a string</returns>
        public static string MapModeToVidAndPid(WindowsPhone8ProductOperatingMode mode)
        {
            // Only plain pairs are returned here. Blue pairs come from MapModeToVidAndPidBlue.
            switch (mode)
            {
                case WindowsPhone8ProductOperatingMode.Test:
                    return "0421 0660";
                case WindowsPhone8ProductOperatingMode.Normal:
                    return "0421 0661";
                case WindowsPhone8ProductOperatingMode.Uefi:
                    return "0421 066E";
                default:
                    // Undefined and out-of-range values give an empty string, not null.
                    return String.Empty;
            }
        }

        /// <summary>
        /// Map product operating mode / uMode to Blue VID and PID.
        /// </summary>
        /// <param name="mode">WindowsPhone8ProductOperatingMode</param>
        /// <returns>Vid and Pid Blue as a string</returns>
        public static string MapModeToVidAndPidBlue(WindowsPhone8ProductOperatingMode mode)
        {
            switch (mode)
            {
                case WindowsPhone8ProductOperatingMode.Test:
                    return "0421 0713";
                case WindowsPhone8ProductOperatingMode.Normal:
                    return "0421 06FC";
                case WindowsPhone8ProductOperatingMode.Uefi:
                    return "0421 0714";
                default:
                    return String.Empty;
            }
        }
    }
}
