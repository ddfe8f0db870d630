/*
 * Steps through the display test patterns on one display and asks for a verdict after each one.
 * For each pattern it executes the command, then publishes a UserInteractionEvent that names the
 * pattern. The Succeeded flag that subscribers leave on the event decides that pattern's result.
 * The activity returns true only if every pattern was accepted, and it finishes by running
 * StopAnyDisplayPatternTestCommand.
 */
using System.Collections.Generic;
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Wp8.Adaptation;
using Nokia.Chi.Product.UserInterface;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.DisplayTest
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.Flashing)]
    public sealed class RunAllDisplayPatternActivity : Activity<bool> 
    {
        [Dependency]
        internal ICommandContext CommandContext;
        [Dependency]
        internal EventPipe Events;

        private readonly int displayId;

        /// <summary>
        /// Targets display 0.
        /// </summary>
        public RunAllDisplayPatternActivity()
        {
            this.displayId = 0;
        }

        public RunAllDisplayPatternActivity(int displayId)
        {
            this.displayId = displayId;
        }

        protected override bool ExecuteCore()
        {
            CommandContext.Execute(new VerifyChiReadyCommand(), CancellationToken);

            bool overallSucceeded = true;
            // Maps each pattern to its command; the key's name is what subscribers receive, for
            // example AllChesspattern.
            var patternCommandMapper = new Dictionary<DisplayPattern, ICommand>
            {
                { DisplayPattern.AllBlank, new DisplayPatternAllOffCommand(displayId) },
                { DisplayPattern.AllWhite, new DisplayPatternAllOnCommand(displayId) },
                { DisplayPattern.AllRed, new DisplayPatternAllRedCommand(displayId) },
                { DisplayPattern.AllGreen, new DisplayPatternAllGreenCommand(displayId) },
                { DisplayPattern.AllBlue, new DisplayPatternAllBlueCommand(displayId) },
                { DisplayPattern.AllChesspattern, new DisplayPatternChessPatternCommand(displayId) },
                { DisplayPattern.AllContrastpattern, new DisplayPatternContrastPatternCommand(displayId) }, 
                { DisplayPattern.AllCrosstalkpattern, new DisplayPatternCrosstalkPatternCommand(displayId) },
                { DisplayPattern.InvertedAllContrastpattern, new DisplayPatternInvertedContrastPatternCommand(displayId) }
            };
            foreach (var item in patternCommandMapper)
            {
                // A cancelled run throws here, before the next pattern, and the stop command at
                // the end is then not run.
                CancellationToken.ThrowIfCancellationRequested();
                CommandContext.Execute(item.Value, CancellationToken);
                // A rejected pattern marks the whole run as failed, but the loop still shows the
                // remaining patterns.
                if (!OnUserIntercation(item.Key.ToString())) 
                    overallSucceeded = false;
            }

            CommandContext.Execute(new StopAnyDisplayPatternTestCommand(), CancellationToken);
            return overallSucceeded;
        }

        private bool OnUserIntercation(string patternName)
        {
            // Succeeded is read as soon as Publish returns; if no subscriber sets it, it keeps the
            // default false and the pattern fails.
            var eventArgs = new UserInteractionEvent(CancellationToken) { CurrentPatternName = patternName };

            Events.Publish(eventArgs);

            return eventArgs.Succeeded; 
        }
    }
}
