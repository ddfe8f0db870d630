namespace Nokia.Antares.Tracing
{
    /// <summary>
    /// Trace manager of an <see cref="ActionContext"/>, handed to the support modules that ask for it.
    /// </summary>
    public sealed class AntaresTraceManager
    {
    }
}
