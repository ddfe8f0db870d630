namespace Nokia.Antares
{
    /// <summary>
    /// A common marker interface for the events published on the <see cref="EventPipe"/>.
    /// </summary>
    public interface IEvent
    {
    }
}
