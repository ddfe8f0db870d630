/*
 * Carries one raw battery usage reading, tagged with the measurement phase and whether it was the
 * low or the high reading, from the current measurement activity to its subscribers.
 */
using System.Threading;

namespace Nokia.Antares.Wp8.CurrentMeasurement
{
    public class CurrentMeasurementTestProgressEvent : ActionEvent
    {
        public CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum testName, int current, CancellationToken token) : base(token)
        {
            TestName = testName;
            Current = current;
        }

        public int Current { get; private set; }
        public CurrentMeasurementTestTypeEnum TestName { get; private set; }
    }
}
