/*
 * Measures how much the raw battery usage reading changes when the display, the lights and the
 * vibra are each switched between a low and a high state, and passes only if all three changes
 * exceed fixed thresholds. It runs three phases in a fixed order. Each phase takes a reading,
 * switches one load, waits, takes a second reading, and publishes both readings as progress events
 * on the event pipe. Each phase's finally block leaves its load in the baseline the next phase
 * expects: display on, lights off, vibra off. Every hardware step goes through the injected action
 * context with the activity's cancellation token.
 */
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Adaptation;
using Nokia.Antares.Wp8.DisplayTest;
using Nokia.Antares.Wp8.LightTest;
using Nokia.Antares.Wp8.VibraTest;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.CurrentMeasurement
{
    [Wp8Contract]
    public sealed class CurrentMeasurementTestActivity : Activity<bool>
    {
        [Dependency]
        internal EventPipe EventPipe;
        [Dependency]
        internal IActionContext ActionContext;

        /// <summary>
        /// Settle time in milliseconds that Sleep waits after each hardware change, before the next
        /// reading is taken.
        /// </summary>
        private const int Miliseconds = 500;
        /// <summary>
        /// Strength passed to VibraOnCommand for the high vibra reading.
        /// </summary>
        private const int maxVibestrength = 100;
        /// <summary>
        /// Thresholds for the three deltas; the comparisons are strict, so a delta equal to its
        /// threshold fails.
        /// </summary>
        private const int maxDisplayDelta = 80;
        private const int maxLightDelta = 25;
        private const int maxVibraDelta = 25;

        /// <summary>
        /// Returns true only when all three deltas exceed their thresholds; an exception from any
        /// step propagates after the finally blocks run, so a failing step throws rather than
        /// returning false.
        /// </summary>
        protected override bool ExecuteCore()
        {
            // Sets the baseline before the first phase: display fully on, all light channels off
            // and vibra off, followed by a settle wait.
            ActionContext.Execute(new VerifyChiReadyCommand(), CancellationToken);
            ActionContext.Execute(new DisplayPatternAllOnCommand(), CancellationToken);
            ActionContext.Execute(new SetAllChannelsOffCommand(), CancellationToken);
            ActionContext.Execute(new VibraOffCommand(), CancellationToken);
            Sleep(Miliseconds);

            // Every phase reuses these two query objects, and each Execute overwrites Result, so
            // each delta is computed before the next phase runs them again.
            ReadBatteryUsageRawValueQuery readBatteryUsageRawValueQuery = new ReadBatteryUsageRawValueQuery();
            ReadBatteryUsageRawValueQuery readBatteryUsageRawValueQuery2 = new ReadBatteryUsageRawValueQuery();
            int deltaDisplay;
            try
            {
                ActionContext.Execute(readBatteryUsageRawValueQuery, CancellationToken);
                EventPipe.Publish(new CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum.DisplayHi, readBatteryUsageRawValueQuery.Result, CancellationToken));
                ActionContext.Execute(new DisplayPatternAllOffCommand(), CancellationToken);
                Sleep(Miliseconds);
                ActionContext.Execute(readBatteryUsageRawValueQuery2, CancellationToken);
                EventPipe.Publish(new CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum.DisplayLo, readBatteryUsageRawValueQuery2.Result, CancellationToken));
                ActionContext.Execute(new DisplayPatternAllOnCommand(), CancellationToken);
                // Display on minus display off; for example, readings 520 and 430 give 90, which
                // passes the threshold of 80.
                deltaDisplay = readBatteryUsageRawValueQuery.Result - readBatteryUsageRawValueQuery2.Result;
            }
            finally
            {
                // Leaves the display lit even if a step failed, so the light and vibra baselines
                // are taken with the display on.
                ActionContext.Execute(new DisplayPatternAllOnCommand(), CancellationToken);
                Sleep(Miliseconds);
            }

            int delataLight;
            ReadLightChannelsQuery readLightChannels;
            try
            {
                // Only the channels this query reports are switched on, so the light delta covers
                // just those channels.
                readLightChannels = new ReadLightChannelsQuery();
                ActionContext.Execute(readLightChannels, CancellationToken);
                ActionContext.Execute(readBatteryUsageRawValueQuery, CancellationToken);
                EventPipe.Publish(new CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum.LightLo, readBatteryUsageRawValueQuery.Result, CancellationToken));
                ActionContext.Execute(new SetChannelsOnCommand(readLightChannels.Result), CancellationToken);
                Sleep(Miliseconds);
                ActionContext.Execute(readBatteryUsageRawValueQuery2, CancellationToken);
                EventPipe.Publish(new CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum.LightHi, readBatteryUsageRawValueQuery2.Result, CancellationToken));
                ActionContext.Execute(new SetAllChannelsOffCommand(), CancellationToken);
                // Lights on minus lights off, compared against 25.
                delataLight = readBatteryUsageRawValueQuery2.Result - readBatteryUsageRawValueQuery.Result;
            }
            finally
            {
                ActionContext.Execute(new SetAllChannelsOffCommand(), CancellationToken);
                Sleep(Miliseconds);
            }

            int deltaVibra;
            try
            {
                ActionContext.Execute(readBatteryUsageRawValueQuery, CancellationToken);// vibra and light are off now
                EventPipe.Publish(new CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum.VibraLo, readBatteryUsageRawValueQuery.Result, CancellationToken));
                ActionContext.Execute(new VibraOnCommand(maxVibestrength), CancellationToken);
                Sleep(Miliseconds);
                ActionContext.Execute(readBatteryUsageRawValueQuery2, CancellationToken);
                EventPipe.Publish(new CurrentMeasurementTestProgressEvent(CurrentMeasurementTestTypeEnum.VibraHi, readBatteryUsageRawValueQuery2.Result, CancellationToken));
                ActionContext.Execute(new VibraOffCommand(), CancellationToken);
                deltaVibra = readBatteryUsageRawValueQuery2.Result - readBatteryUsageRawValueQuery.Result;
            }
            finally
            {
                ActionContext.Execute(new VibraOffCommand(), CancellationToken);
                Sleep(Miliseconds);
            }

            // Evaluated only after all three phases have completed.
            return deltaDisplay > maxDisplayDelta && delataLight > maxLightDelta && deltaVibra > maxVibraDelta;
        }

        /// <summary>
        /// Waits through a SleepCommand, so the wait runs in the action context and observes the
        /// cancellation token.
        /// </summary>
        private void Sleep(int miliseconds)
        {
            ActionContext.Execute(new SleepCommand(miliseconds), CancellationToken);
        }
    }
}
