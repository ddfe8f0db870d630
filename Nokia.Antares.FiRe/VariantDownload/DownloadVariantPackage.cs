/*
 * Downloads every file of the latest variant for a product and returns the local path of the
 * variant's .vpl file. ExecuteCore looks up the variant, sums its file sizes and checks that every
 * target path stays under the download folder. It then starts the download with the command itself
 * as the progress receiver and blocks until the download ends. The IBatchProgress callbacks share
 * the two size counters with ExecuteCore: a completed file adds its size to currentDownloadSize,
 * and each progress report adds the current file's bytes to that sum to publish a percentage.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Antares.Command;
using Nokia.Antares.FiRe.Connectivity;
using Nokia.Antares.Query;
using Nokia.Antares.Settings;
using Nokia.Antares.Tracing;
using Nokia.Antares.Untestable;
using Nokia.FiRe.Download;
using Nokia.FiRe.Repository;
using Nokia.Mira;
using Nokia.Packages.TestModePackage.Contracts.Definitions;
namespace Nokia.Antares.FiRe.VariantDownload 
{ 
/// <summary>
///     Downloads a variant package.
/// </summary>
[FiReContract]
public class DownloadVariantPackageCommand : Command<string>,IBatchProgress<File4>
{
    [Dependency] internal ServerAccessProperties ServerAccessProperties;
    [Dependency] internal EventPipe Events;

    private readonly string productType;
    private readonly string productCode;
    private readonly string certificateInfo;
    private readonly string downloadPath;
    /// <summary>
    /// Sum of FileSize over all variant files and the divisor for every percentage; set in
    /// ExecuteCore before the download starts.
    /// </summary>
    private long totalDownloadSize = 0;
    /// <summary>
    /// Bytes of files already finished; it grows only in ReportFileDownloadCompleted, by the file's
    /// declared FileSize rather than by the bytes counted.
    /// </summary>
    private long currentDownloadSize = 0;

    /// <summary>
    ///     Initializes a new instance of DownloadVariantPackageCommand class
    /// </summary>
    /// <param name="downloadPath"> Destination path </param>
    /// <param name="productCode"> Product code</param>
    public DownloadVariantPackageCommand(string downloadPath, string productCode)
    {
        this.downloadPath = downloadPath;
        this.productCode = productCode;
        this.productType = String.Empty;
        this.certificateInfo = String.Empty;
    }

    /// <summary>
    ///     Initializes a new instance of DownloadVariantPackageCommand class
    /// </summary>
    /// <param name="downloadPath"> Destination path </param>
    /// <param name="productCode"> Product code</param>
    /// <param name="productType"> Product type</param>
    /// <param name="certificateInfo"> Certificate info</param>
    public DownloadVariantPackageCommand(string downloadPath, string productCode, string productType, string certificateInfo)
    {
        this.downloadPath = downloadPath;
        this.productCode = productCode;
        this.productType = productType;
        this.certificateInfo = certificateInfo;
    }

    void IBatchProgress<File4>.ReportFileDownloadStarted(File4 file)
    {
        //no-op
    }

    void IBatchProgress<File4>.ReportFileDownloadProgress(FileProgress<File4> fileProgress)
    {
        // Overall progress is the finished files' sizes plus the bytes received so far for the
        // current file. Example: files of 300 and 700 bytes, the first done and 250 bytes of the
        // second received, give (300+250)*100/1000 = 55. Multiplying before dividing keeps integer
        // precision, and long arithmetic holds the product for large sizes.
        long overallBytesReceived = currentDownloadSize + fileProgress.BytesReceived;
        Events.Publish(new DownloadProgressEvent((int) ((overallBytesReceived*100)/totalDownloadSize), CancellationToken));
    }

    void IBatchProgress<File4>.ReportFileDownloadCompleted(File4 file)
    {
        currentDownloadSize += file.FileSize;
    }

    protected override string ExecuteCore()
    {
        CancellationToken.ThrowIfCancellationRequested();

        // Both counters are reset so that a second execution of the same instance does not add to
        // the counts of an earlier run.
        totalDownloadSize = currentDownloadSize = 0;
        var client = new RepositoryClient {AccessProperties = ServerAccessProperties};
        DownloadClient downloadClient = new DownloadClient {Proxy = ServerAccessProperties.Proxy};

        ReadOnlyCollection<Variant5> variants = client.GetListOfAllLatestVariants(productType, productCode, SwVersionInclusion.OnlyLatest, certificateInfo, FileListInclusion.Include);
        // First throws InvalidOperationException when the repository returns no variant.
        Variant5 variant = variants.First();

        CancellationToken.ThrowIfCancellationRequested();

        totalDownloadSize = variant.Files.Select(f => f.FileSize).Sum();

        foreach (File4 variantFile in variant.Files)
        {
            // Every path is checked before any download begins. A file entry whose RelativePath or
            // FileName leads out of downloadPath, for example through "..", aborts the command
            // before anything is written.
            EnsureInsideFolder(downloadPath, Path.Combine(downloadPath, variantFile.RelativePath, variantFile.FileName));
        }

        // Passing this as the progress argument routes the client's callbacks to the explicit
        // IBatchProgress methods above.
        Task task = downloadClient.DownloadVariant5Async(downloadPath, variant, this, CancellationToken);
        task.Wait();

        if (task.Exception != null)
        {
            throw new InvalidOperationException(string.Format("Downloading variant '{0}' failed.", variant.Name), task.Exception);
        }

        // The final event reports 100 so that listeners see completion, whatever the last computed
        // percentage was.
        Events.Publish(new DownloadProgressEvent(100, CancellationToken));

        // First throws if no file name ends in .vpl (compared case-insensitively); the returned
        // path is combined the same way as in the destination check above.
        var vplFile = variant.Files.First(f => f.FileName.EndsWith(".vpl", StringComparison.InvariantCultureIgnoreCase));
        return Path.Combine(downloadPath, vplFile.RelativePath, vplFile.FileName);
    }

    private static void EnsureInsideFolder(string folder, string path)
    {
        // An empty or null folder means the current directory. The trailing separator stops a
        // sibling folder that shares the prefix, such as C:\dl2 against C:\dl, from passing the
        // StartsWith test. Example: folder C:\dl and path C:\dl\..\x.bin resolve to C:\dl\ and
        // C:\x.bin, so the check fails and the method throws.
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
        {
            root += Path.DirectorySeparatorChar;
        }

        string fullPath = Path.GetFullPath(path);
        if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(string.Format("File path '{0}' is outside of the folder '{1}'.", path, folder));
        }
    }
}
}
