/*
 * Carries a download progress report as an event: a percentage, optionally with received and total
 * byte counts, plus the cancellation token passed to the ActionEvent base. With the
 * percentage-only constructor the byte counts stay zero.
 */
using System.Threading;

namespace Nokia.Antares.FiRe.VariantDownload 
{ 
public class DownloadProgressEvent : ActionEvent
{
    public DownloadProgressEvent(int percentage, CancellationToken token)
        : base(token)
    {
        Percentage = percentage;
    }

    public DownloadProgressEvent(int percentage, long receivedBytes, long totalSize, CancellationToken token)
        : base(token)
    {
        Percentage = percentage;
        ReceivedBytes = receivedBytes;
        TotalSize = totalSize;
    }

    public int Percentage { get; private set; }
    public long ReceivedBytes { get; private set; }
    public long TotalSize { get; private set; }
}
}
