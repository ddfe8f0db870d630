using Nokia.Antares.Activity;
using Nokia.Antares.Command;
using Nokia.Antares.Query;

namespace Nokia.Antares
{
    /// <summary>
    /// An action context interface exposing the execution entry points of activities, commands and queries.
    /// </summary>
    public interface IActionContext : IActivityContext, ICommandContext, IQueryContext
    {
    }
}
