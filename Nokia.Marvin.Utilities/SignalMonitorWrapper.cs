/*
 * Declares static P/Invoke entry points into the native SignalMonitor.dll for plotting X/Y traces,
 * IQ points and information items in its windows, and for turning SA and SG on and off. Callers
 * address a window either by an instance number or by a tab index, and every call returns the
 * native int result as it is. Strings go out as Unicode StringBuilder buffers. Arrays are
 * marshalled as a bare pointer, so the native side learns their length only from iNumOfSample, and
 * each array should hold at least that many elements. With SetLastError set,
 * Marshal.GetLastWin32Error returns the native error code after a call.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// The class holds no state and all of its public members are static externs, so callers use it
    /// without creating an instance.
    /// </summary>
    public class SignalMonitorWrapper
    {
        /// <summary>
        /// Colours in 0xRRGGBB order; for example, VAL_DK_GREEN 0x008000 has only the green byte
        /// set, at half intensity. UpdateXYTracePanel takes its iColor as a plain int, so a member
        /// must be cast to int before it is passed. The enum is internal, so code outside this
        /// assembly passes the raw numbers instead.
        /// </summary>
        internal enum PlotLineColor
        {
            VAL_RED = 0xFF0000,
            VAL_GREEN = 0x00FF00,
            VAL_BLUE = 0x0000FF,
            VAL_CYAN = 0x00FFFF,
            VAL_MAGENTA = 0xFF00FF,
            VAL_YELLOW = 0xFFFF00,
            VAL_DK_RED = 0x800000,
            VAL_DK_BLUE = 0x000080,
            VAL_DK_GREEN = 0x008000,
            VAL_DK_CYAN = 0x008080,
            VAL_DK_MAGENTA = 0x800080,
            VAL_DK_YELLOW = 0x808000,
            VAL_LT_GRAY = 0xC0C0C0,
            VAL_DK_GRAY = 0x808080,
            VAL_BLACK = 0x000000,
            VAL_WHITE = 0xFFFFFF,
            /// <summary>
            /// This has the same value as VAL_LT_GRAY, so casting 0xC0C0C0 back to the enum may
            /// show either name.
            /// </summary>
            VAL_PANEL_GRAY = 0xC0C0C0,
            VAL_GRAY = 0xA0A0A0,
            VAL_OFFWHITE = 0xE0E0E0,
            /// <summary>
            /// 0x1000000 is one past 0xFFFFFF and sets a bit above the 24 colour bits, so it cannot
            /// equal any RGB value, including white.
            /// </summary>
            VAL_TRANSPARENT = 0x1000000
        }

        //Window: RxFreqVsTime
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int UpdateRxFreqVsTimePanel_Xdouble_Ydouble(int instance, Double[] dX, Double[] dY, int iNumOfSample, System.Text.StringBuilder pszXlabel, System.Text.StringBuilder pszYlabel, System.Text.StringBuilder pszItem);

        //Window: PowerVsTime
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int UpdatePowerVsTimePanel_Xdouble_Ydouble (int instance, Double[] dX, Double[] dY, int iNumOfSample, System.Text.StringBuilder pszXlabel, System.Text.StringBuilder pszYlabel);

        //Window: FreqVsTime
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int UpdateFreqVsTimePanel_Xdouble_Ydouble(int instance, Double[] dX, Double[] dY, int iNumOfSample, System.Text.StringBuilder pszXlabel, System.Text.StringBuilder pszYlabel);

        //Initialize SignalMonitor
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int InitializeSignalMonitor(int instance);

        //Window: Trace
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int UpdateXYTracePanel(int iTabIndex, double[] dX, double[] dY, int iNumOfSample, System.Text.StringBuilder pszXlabel, System.Text.StringBuilder pszYlabel, int iColor);

        //Window: Trace, delete all traces in panel
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DeleteXYTracePanel(int iTabIndex);

        //Window: IQ
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int UpdateIQPanel(int iTabIndex, float[] fX, float[] fY, int iNumOfSample);

        //Window: Information
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int UpdateViewItem(int iTabIndex, System.Text.StringBuilder pszItem);

        //Window: Information
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int ResetViewItem(int iTabIndex, System.Text.StringBuilder pszRstItem);

        //SA Turn On/Off
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int SATurnOn(int instance);

        /// <summary>
        /// Takes the same instance number that was passed to SATurnOn. The native return code is
        /// handed back without any check here.
        /// </summary>
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int SATurnOff(int instance);

        //SG Turn On/Off
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int SGTurnOn(int instance);

        /// <summary>
        /// Takes the same instance number that was passed to SGTurnOn. As with every other call,
        /// any error is reported only through the returned int and the last native error.
        /// </summary>
        [DllImport("SignalMonitor.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int SGTurnOff(int instance);
    } 
}
