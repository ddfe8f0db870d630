using Xunit;

namespace Nokia.Tests.Marvin
{
    /// <summary>
    /// The Marvin tests switch Marvin tracing on for the whole process: they run alone, so that the trace sources that
    /// other tests create meanwhile (the Chi connectivity's) do not write to their listener.
    /// </summary>
    [CollectionDefinition("Marvin", DisableParallelization = true)]
    public sealed class MarvinCollection
    {
    }
}
