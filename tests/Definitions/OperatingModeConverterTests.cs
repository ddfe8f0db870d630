/*
 * Checks the mapping between USB instance identifiers and operating modes. Known vendor and
 * product pairs map to Normal or Test, and an unknown vendor maps to Undefined. For Uefi, Normal
 * and Test, the ids from both MapModeToVidAndPid and MapModeToVidAndPidBlue must map back to the
 * same mode.
 */
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Xunit;

namespace Nokia.Tests.Definitions
{
    public class OperatingModeConverterTests
    {
        [Fact]
        public void UsbIdentifiersMapToOperatingModes()
        {
            Assert.Equal(WindowsPhone8ProductOperatingMode.Normal, WindowsPhone8ProductOperatingModeConverter.MapVidAndPid(@"USB\VID_0421&PID_0661&MI_00\6&2AB3C4D&0&0000"));
            Assert.Equal(WindowsPhone8ProductOperatingMode.Test, WindowsPhone8ProductOperatingModeConverter.MapVidAndPid(@"USB\VID_0421&PID_0713&MI_02\7&1&0&0002"));
            // The product id equals the one in the Normal case but the vendor differs, so the
            // vendor is part of the match.
            Assert.Equal(WindowsPhone8ProductOperatingMode.Undefined, WindowsPhone8ProductOperatingModeConverter.MapVidAndPid(@"USB\VID_045E&PID_0661\1"));

            foreach (var mode in new[] { WindowsPhone8ProductOperatingMode.Uefi, WindowsPhone8ProductOperatingMode.Normal, WindowsPhone8ProductOperatingMode.Test })
            {
                Assert.Equal(mode, WindowsPhone8ProductOperatingModeConverter.MapProductIdentificationPidToMode(WindowsPhone8ProductOperatingModeConverter.MapModeToVidAndPid(mode)));
                Assert.Equal(mode, WindowsPhone8ProductOperatingModeConverter.MapProductIdentificationPidToMode(WindowsPhone8ProductOperatingModeConverter.MapModeToVidAndPidBlue(mode)));
            }
        }
    }
}
