/*
 * Builds the warranty Virtual ID for a phone in normal mode by collecting device data, sending it
 * in an XML request and reading the ID back from the response. ExecuteCore runs every step through
 * the injected ActionContext in a fixed order. First a challenge is generated, then seven device
 * reads run, and then the decoded challenge is used to read a service tag. The results fill
 * requestPatternTia, the filled document is sent with WarrantyCheckRequestCommand, and the tiaId
 * element of the response is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Nokia.Antares.Activity;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.PhoneInfo;
using Nokia.Antares.Warranty.WarrantyCheck;
using Nokia.Antares.Command;
using Nokia.Antares.Warranty;

namespace Nokia.Antares.Wp8.Warranty
{
    /// <summary>
    /// Generates and returns warranty Virtual ID with the challenge.
    /// </summary>
    [WarrantyContract]
    [Wp8Contract]
    [PhoneMode(Settings.PhoneMode.Normal)]
    public sealed class GetVidActivity : Activity<string>
    {
        /// <summary>
        /// Runs every command and query below, each with the activity's CancellationToken.
        /// </summary>
        [Dependency]
        internal IActionContext ActionContext;

        /// <summary>
        /// Composite format pattern filled in ExecuteCore: {0} IMEI, {1} challenge, {2} product
        /// code (used twice), {3} software version, {4} type designator, {5} hardware version, {6}
        /// public ID, {7} service tag, {8} error code, {9} production serial number. string.Format
        /// inserts the values as they are, without XML escaping.
        /// </summary>
        private readonly string requestPatternTia = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?> " + Environment.NewLine +
                                        "<DeviceInfo>" + Environment.NewLine +
                                        "<serialNumber>{0}</serialNumber>" + Environment.NewLine +
                                        "<productCode>{2}</productCode>" + Environment.NewLine +
                                        "<productionSerialNumber>{9}</productionSerialNumber>" + Environment.NewLine +
                                        "<tia>" + Environment.NewLine +
                                        "<productCode>{2}</productCode>" + Environment.NewLine +
                                        "<softwareVersion>{3}</softwareVersion>" + Environment.NewLine +
                                        "<verification>" + Environment.NewLine +
                                        "<productType>{4}</productType>" + Environment.NewLine +
                                        "<hardwareId>{5}</hardwareId>" + Environment.NewLine +
                                        "<publicId>{6}</publicId>" + Environment.NewLine +
                                        "</verification>" + Environment.NewLine +
                                        "<serviceTag>{7}</serviceTag>" + Environment.NewLine +
                                        "<serviceTagGenerationErrorCode>{8}</serviceTagGenerationErrorCode>" + Environment.NewLine +
                                        "<challenge>{1}</challenge>" + Environment.NewLine +
                                        "</tia>" + Environment.NewLine +
                                        "</DeviceInfo>";

        /// <summary>
        /// Executes the query to generate and return warranty Virtual ID with the challenge.
        /// </summary>
        /// <returns>Virtual ID.</returns>
        protected override string ExecuteCore()
        {
            // The challenge must come first because its Result is Base64 text that is decoded for
            // the service tag read and is also placed in the request as {1}.
            GenerateTiaChallengeCommand generateTiaChallengeCommand = new GenerateTiaChallengeCommand();
            ActionContext.Execute(generateTiaChallengeCommand, CancellationToken);

            // Each query type appears once, so each OfType<...>().First() lookup below finds
            // exactly one instance.
            List<IQuery> commands = new List<IQuery>
                {
                    new ReadImeiQuery(),
                    new ReadProductCodeQuery(),
                    new ReadSwVersionQuery(),
                    new ReadTypeDesignatorQuery(),
                    new ReadHwVersionQuery(),
                    new ReadPublicIdQuery(),
                    new ReadPsnQuery()
                };
            // Runs the reads one at a time, in list order.
            commands.ForEach(i => ActionContext.Execute(i, CancellationToken));

            // Convert.FromBase64String throws FormatException if the challenge Result is not valid
            // Base64.
            ReadServiceTagCommand serviceTagQuery = new ReadServiceTagCommand(Convert.FromBase64String(generateTiaChallengeCommand.Result));
            ActionContext.Execute(serviceTagQuery, CancellationToken);

            // Arguments follow the placeholder numbers, not the element order in the XML; for
            // example, the tenth argument, the PSN, fills {9} in productionSerialNumber near the
            // top. The service tag bytes are re-encoded as Base64, and the error code slot {8} is
            // always empty.
            string requestTia = string.Format(
                requestPatternTia,
                commands.OfType<ReadImeiQuery>().First().Result,
                generateTiaChallengeCommand.Result,
                commands.OfType<ReadProductCodeQuery>().First().Result,
                commands.OfType<ReadSwVersionQuery>().First().Result,
                commands.OfType<ReadTypeDesignatorQuery>().First().Result,
                commands.OfType<ReadHwVersionQuery>().First().Result,
                commands.OfType<ReadPublicIdQuery>().First().Result,
                Convert.ToBase64String(serviceTagQuery.Result),
                string.Empty,
                commands.OfType<ReadPsnQuery>().First().Result);

            // Sends the filled document; its Result is read below as XML text.
            WarrantyCheckRequestCommand warrantyCheckRequestCommand = new WarrantyCheckRequestCommand(requestTia, false);
            ActionContext.Execute(warrantyCheckRequestCommand, CancellationToken);
            // DTDs are prohibited and no resolver is set, so a response that contains a DOCTYPE
            // makes Load throw an XmlException rather than being processed.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            XElement result;
            using (var reader = XmlReader.Create(new StringReader(warrantyCheckRequestCommand.Result), settings))
            {
                result = XDocument.Load(reader).Root;
            }
            // Returns the value of the first direct child of the root named tiaId; First throws
            // InvalidOperationException if there is no such child. The empty-string branch applies
            // only when Root is null.
            return result != null ? result.Elements().First(e => e.Name == "tiaId").Value : string.Empty;
        }
    }
}
