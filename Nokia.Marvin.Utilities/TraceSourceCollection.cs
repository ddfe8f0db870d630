#region using

using System.Collections.ObjectModel;
using System.Diagnostics;

#endregion

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// The trace sources that the <see cref="TraceManager"/> keeps its listener on.
    /// </summary>
    public class TraceSourceCollection : Collection<TraceSource>
    {
    }
}
