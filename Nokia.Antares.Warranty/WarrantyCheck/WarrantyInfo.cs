/*
 * XmlSerializer mapping for the warrantyInfo element nested in DeviceWarranty, holding the
 * estimated status, the termination reason and the applied rule's id and name, all as strings.
 */
using System.Xml.Serialization;

namespace Nokia.Antares.Warranty.WarrantyCheck
{
    [XmlRoot]
    public class WarrantyInfo
    {
        [XmlElement("estimatedStatus")]
        public string EstimatedStatus { get; set; }
        [XmlElement("terminationReason")]
        public string TerminationReason { get; set; }
        [XmlElement("warrantyRuleId")]
        public string WarrantyRuleId { get; set; }
        [XmlElement("warrantyRuleName")]
        public string WarrantyRuleName { get; set; }
    }
}
