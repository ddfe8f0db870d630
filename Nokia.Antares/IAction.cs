namespace Nokia.Antares
{
    /// <summary>
    /// A common marker interface for all actions: commands, queries and activities.
    /// </summary>
    public interface IAction
    {
    }
}
