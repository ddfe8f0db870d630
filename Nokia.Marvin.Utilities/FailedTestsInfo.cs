/*
 * Plain data record for one failed test: its measured result against the high and low limits and
 * unit, the step, run state and any exception.
 */
using System;

using Nokia.Marvin.Utilities;

namespace Nokia.Marvin.Utilities
{
    public class FailTestInfo
    {
        public string TestName;
        public double Result;
        public double HighLimit;
        public double LowLimit;
        public string Unit;
        public string StepName;
        public RunStatus.RunState RunState;
        public Exception Exception;
    }
}
