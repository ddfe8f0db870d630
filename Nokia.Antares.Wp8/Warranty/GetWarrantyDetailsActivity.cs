/*
 * Builds a device-information XML request from data read off the phone, sends it as a warranty
 * check and deserializes the reply into a DeviceWarranty. ExecuteCore generates a TIA challenge,
 * runs seven phone information queries and derives a service tag from the decoded challenge. It
 * then fills the template, runs WarrantyCheckRequestCommand and parses its string result. Each
 * step goes through the injected action context with the activity's cancellation token. Later
 * steps use the results of earlier ones, so the order must stay as it is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Nokia.Antares.Activity;
using Nokia.Antares.Warranty;
using Nokia.Antares.Warranty.WarrantyCheck;
using Nokia.Antares.Wp8.PhoneInfo;

namespace Nokia.Antares.Wp8.Warranty
{
    /// <summary>
    /// Get Warranty Details Activity.
    /// </summary>
    [WarrantyContract]
    [Wp8Contract]
    [PhoneMode(PhoneMode.EngineeringModeCyber)]
    public sealed class GetWarrantyDetailsActivity : Activity<DeviceWarranty>
    {
        [Dependency]
        internal IActionContext ActionContext = null;

        /// <summary>
        /// This is a string.Format template. The placeholders are {0} IMEI, {1} challenge, {2}
        /// product code (used twice), {3} software version, {4} type designator as productType, {5}
        /// hardware version as hardwareId, {6} public ID, {7} Base64 service tag, {8} service tag
        /// error code and {9} PSN. Any literal braces added to it must be doubled, and argument
        /// values are inserted as given.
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
        /// Executes activity
        /// </summary>
        protected override DeviceWarranty ExecuteCore()
        {
            var generateTiaChallengeCommand = new GenerateTiaChallengeCommand();
            ActionContext.Execute(generateTiaChallengeCommand, this.CancellationToken);
            var phoneInfoQueries = new List<Query.IQuery>
            {
                new ReadImeiQuery(),
                new ReadProductCodeQuery(),
                new ReadSwVersionQuery(),
                new ReadTypeDesignatorQuery(),
                new ReadHwVersionQuery(),
                new ReadPublicIdQuery(),
                new ReadPsnQuery()
            };

            // Runs the queries in list order. Their results are read back by type below, so each
            // query type must stay in the list, or First throws InvalidOperationException.
            phoneInfoQueries.ForEach(i => ActionContext.Execute(i, this.CancellationToken));

            // The challenge is a Base64 string. It is decoded to bytes for the service tag command
            // here and passed unchanged as {1} below.
            var readServiceTagCommand = new ReadServiceTagCommand(Convert.FromBase64String(generateTiaChallengeCommand.Result));
            ActionContext.Execute(readServiceTagCommand, this.CancellationToken);

            // Arguments follow the template's numbering. The service tag bytes are encoded back to
            // Base64 for {7}. {8} always receives an empty string, so
            // serviceTagGenerationErrorCode is always sent empty.
            var data = string.Format(
                this.requestPatternTia,
                phoneInfoQueries.OfType<ReadImeiQuery>().First().Result,
                generateTiaChallengeCommand.Result,
                phoneInfoQueries.OfType<ReadProductCodeQuery>().First().Result,
                phoneInfoQueries.OfType<ReadSwVersionQuery>().First().Result,
                phoneInfoQueries.OfType<ReadTypeDesignatorQuery>().First().Result,
                phoneInfoQueries.OfType<ReadHwVersionQuery>().First().Result,
                phoneInfoQueries.OfType<ReadPublicIdQuery>().First().Result,
                Convert.ToBase64String(readServiceTagCommand.Result),
                string.Empty,
                phoneInfoQueries.OfType<ReadPsnQuery>().First().Result);
            
            var warrantyCheckRequestCommand = new WarrantyCheckRequestCommand(data, false);
            this.ActionContext.Execute(warrantyCheckRequestCommand, this.CancellationToken);

            var serializer = new XmlSerializer(typeof(DeviceWarranty));
            // DTDs in the reply are skipped and no resolver is set, so nothing external is fetched
            // while reading.
            var reader = XmlReader.Create(new StringReader(warrantyCheckRequestCommand.Result), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
            // The reply must match DeviceWarranty's XML mapping, or Deserialize throws
            // InvalidOperationException.
            var deviceWarranty = (DeviceWarranty)serializer.Deserialize(reader);

            return deviceWarranty;
        }
    }
}
