/*
 * Carries a pattern name to subscribers and lets them report back through Succeeded whether the
 * pattern was accepted.
 */
using System.Threading;

namespace Nokia.Antares.Wp8.DisplayTest
{
    public class UserInteractionEvent : ActionEvent
    {
        public UserInteractionEvent(CancellationToken token)
            : base(token)
        {
        }

        public bool Succeeded { get; set; }
        public string CurrentPatternName { get; internal set; }
    }
}
