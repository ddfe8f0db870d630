/*
 * Asks the repository for the latest variant of a product, without file lists, and returns that
 * variant's software version string. The shorter constructors fill in empty strings for product
 * type and certificate info.
 */
namespace Nokia.Antares.FiRe.VariantDownload 
{ 
using System;
using System.Collections.ObjectModel;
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

[FiReContract]
public class ReadLatestSwVersionCommand : Command<String>
{
    [Dependency]
    internal ServerAccessProperties ServerAccessProperties;

    private readonly string productCode;
    private readonly string productType;
    private readonly string certificateInfo;

    public ReadLatestSwVersionCommand(string productCode) : this(productCode, String.Empty)
    {
    }

    public ReadLatestSwVersionCommand(string productCode, string productType) : this(productCode, productType, string.Empty)
    {
    }

    public ReadLatestSwVersionCommand(string productCode, string productType, string certificateInfo)
    {
        this.productCode = productCode;
        this.productType = productType;
        this.certificateInfo = certificateInfo;
    }

    protected override string ExecuteCore()
    {
        var client = new RepositoryClient { AccessProperties = ServerAccessProperties };
        ReadOnlyCollection<Variant5> variants = client.GetListOfAllLatestVariants(productType, productCode, SwVersionInclusion.OnlyLatest, certificateInfo, FileListInclusion.DoNotInclude);

        // Indexing [0] throws ArgumentOutOfRangeException when the repository returns no variant;
        // only the first entry's version is read.
        return variants[0].VariantVersion.SoftwareVersion;
    }
}
}
