using System;
using System.Collections.Generic;

namespace Nokia.Chi.Product.Selftest
{
    /// <summary>
    /// Result codes of the device self tests.
    /// </summary>
    public enum EnumSelfTestResultCode
    {
        /// <summary>
        /// Ok is 0, the default of the enum, so a result whose code was never set reads as Ok.
        /// </summary>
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
        /// <summary>
        /// ResultUndef stands apart at 255 from the run 0 to 14, so a range check on result codes
        /// must allow it separately.
        /// </summary>
        ResultUndef = 255,
    }

    /// <summary>
    /// The groups of self tests that the device lists.
    /// </summary>
    public enum EnumSelfTestAction
    {
        /// <summary>
        /// The self tests for customer care.
        /// </summary>
        CareSelfTest = 1,
    }

    /// <summary>
    /// Description of a self test.
    /// </summary>
    public struct SelftestDescription
    {
        /// <summary>
        /// This is a struct, so it is returned by value and changing a returned copy changes
        /// nothing else; a new one has Id 0 and every string null.
        /// </summary>
        public int Id;
        public string Name;
        public string FriendlyName;
        public string Description;
        public string MethodDescription;
        public string DetailedDataDescription;
    }

    /// <summary>
    /// One item of detailed self test data: its description and its rows of values.
    /// </summary>
    public class ExtDataItems
    {
        public string detailDataString;
        /// <summary>
        /// Each row is an untyped Array, so nothing here fixes its element type or its length;
        /// readers must cast each row themselves.
        /// </summary>
        public List<Array> detailedDataValues;
    }

    /// <summary>
    /// The result of a self test with its detailed data.
    /// </summary>
    public class ExtendedResultList
    {
        public EnumSelfTestResultCode SelfTestResult;
        /// <summary>
        /// Neither field is initialized, so a new instance has a null list and a SelfTestResult of
        /// Ok.
        /// </summary>
        public List<ExtDataItems> extendedResultData;
    }

    /// <summary>
    /// Device self tests.
    /// </summary>
    public interface IChiSelftest : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets the timeout for responses.
        /// </summary>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Starts self tests; the device runs them in the order given.
        /// </summary>
        /// <param name="testIds">The self test ids.</param>
        /// <returns>The device's result code of the start.</returns>
        EnumSelfTestResultCode StartListedTests(int[] testIds);

        /// <summary>
        /// Reads the description of a self test.
        /// </summary>
        /// <param name="testId">The self test id.</param>
        /// <returns>The description.</returns>
        SelftestDescription ReadSelftestDescription(int testId);

        /// <summary>
        /// Reads the result of a self test with its detailed data, running the test first if asked.
        /// </summary>
        /// <param name="testId">The self test id.</param>
        /// <param name="runTest">Whether the device runs the test first.</param>
        /// <returns>The result and its detailed data.</returns>
        ExtendedResultList ReadExtDetailedTestResults(int testId, bool runTest);

        /// <summary>
        /// Reads the ids of the self tests of a group.
        /// </summary>
        /// <param name="action">The group.</param>
        /// <param name="resultCode">The device's result code.</param>
        /// <returns>The ids.</returns>
        int[] ReadTestIDs(EnumSelfTestAction action, out EnumSelfTestResultCode resultCode);

        /// <summary>
        /// Reads the names of the self tests of a group, in the order of their ids.
        /// </summary>
        /// <param name="action">The group.</param>
        /// <param name="resultCode">The device's result code.</param>
        /// <returns>The names.</returns>
        string[] ReadTestNames(EnumSelfTestAction action, out EnumSelfTestResultCode resultCode);
    }
}
