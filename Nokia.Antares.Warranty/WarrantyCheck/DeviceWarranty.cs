/*
 * XmlSerializer mapping for a device warranty record whose root element is DeviceWarranty and
 * whose children use camelCase names; for example, salesModelName fills ModelName and
 * softwareVersion fills SwVersion. The sold-to and ship-to customers share the CustomerInfo shape,
 * and warrantyInfo nests a WarrantyInfo. Elements missing from the XML leave the properties null,
 * or false for the bool.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Antares.Warranty.WarrantyCheck
{
    [XmlRoot("DeviceWarranty")]
    [Serializable]
    public class DeviceWarranty
    {
        [XmlElement("factorySimLocked")]
        public bool FactorySimLocked { get; set; }
        [XmlElement("productCode")]
        public string ProductCode { get; set; }
        [XmlElement("productType")]
        public string ProductType { get; set; }
        [XmlElement("salesModelName")]
        public string ModelName { get; set; }
        [XmlElement("serialNumber")]
        public string SerialNumber { get; set; }
        [XmlElement("soldToCustomer")]
        public CustomerInfo SoldToCustomer { get; set; }
        [XmlElement("shipToCustomer")]
        public CustomerInfo ShipToCustomer { get; set; }
        [XmlElement("softwareVersion")]
        public string SwVersion { get; set; }
        [XmlElement("tiaId")]
        public string TiaId { get; set; }
        [XmlElement("warrantyInfo")]
        public WarrantyInfo WarrantyInfo { get; set; }
    }
}
