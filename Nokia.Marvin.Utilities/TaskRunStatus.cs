using System;
using System.Collections.Generic;

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Result of the last run of one task, covering state, exception, test type and failed steps.
    /// </summary>
    public class RunStatus
    {
        

        /// <summary>
        /// Pass is the zero value, so a new RunStatus reports Pass until Status is set.
        /// </summary>
        public enum RunState
        {
            Pass,
            Fail,
            Error           
        }

        /// <summary>
        /// Test is the zero value and is the default for FailTestType.
        /// </summary>
        public enum TestType
        {
            Test,
            Pre,
            Post
        }

        private RunState _runState;
        
        private Exception _exception;


        private TestType _testType;

        /// <summary>
        /// Null until assigned; callers must check before iterating FailedTestInfos.
        /// </summary>
        private List<FailTestInfo> _failedTestInfos;

        /// <summary>
        /// Result of the last test run for single task.
        /// Multiple test execution is not supported for single task.        
        /// </summary>
        public RunState Status
        {
            get
            {
                return this._runState;
            }
            set
            {
                this._runState = value;
            }
        }

        /// <summary>
        /// Exception occured during last test run
        /// </summary>
        public Exception Exception
        {
            get
            {
                return this._exception;
            }
            set
            {
                this._exception = value;
            }
        }

        /// <summary>
        /// Test type: Test, Pre-processing or Post-processing
        /// </summary>
        public TestType FailTestType
        {
            get
            {
                return this._testType;
            }
            set
            {
                this._testType = value;
            }
        }

        public List<FailTestInfo> FailedTestInfos
        {
            get
            {
                return _failedTestInfos;
            }
            set
            {
                this._failedTestInfos = value;
            }
        }
    }
}
