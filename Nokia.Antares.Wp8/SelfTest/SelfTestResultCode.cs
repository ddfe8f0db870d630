/*
 * Result codes a self test can report. They run consecutively from 0 through 14, with ResultUndef
 * set apart at 255 for a result that is not defined.
 */
namespace Nokia.Antares.Wp8.SelfTest
{
    /// <summary>
    /// For more details refer to Nokia.Chi.Product.Selftest.EnumSelfTestResultCode
    /// </summary>
    public enum SelfTestResultCode
    {
        Ok = 0,

        Fail = 1,

        Busy = 2,

        NotExecuted = 3,

        NotSupported = 4,

        ShortCircuit = 5,

        NoSignal = 6,

        NoPower = 7,

        WrongOrMissingId = 8,

        NoSim = 9,

        Minor = 10,

        Severe = 11,

        Fatal = 12,

        Timeout = 13,

        Executing = 14,

        ResultUndef = 255,
    }
}
