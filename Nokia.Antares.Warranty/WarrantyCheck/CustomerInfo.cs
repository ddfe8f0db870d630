/*
 * Customer account and country mapped by XmlSerializer; inside DeviceWarranty the element name
 * comes from the owning property.
 */
using System.Xml.Serialization;

namespace Nokia.Antares.Warranty.WarrantyCheck
{
    [XmlRoot]
    public class CustomerInfo
    {
        [XmlElement("accountNumber")]
        public string AccountNumber { get; set; }
        [XmlElement("countryCode")]
        public string CountryCode { get; set; }
    }
}
