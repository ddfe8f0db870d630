namespace Nokia.WindowsPhone8.Definitions.Uefi
{
    /// <summary>
    /// Certificate types.
    /// These certificates are stored to UEFI firmware at production.
    /// </summary>
    public enum WindowsPhone8UefiCertificateType
    {
        /// <summary>
        /// Product certificate.
        /// </summary>
        CertificateTypeNPC = 0,

        /// <summary>
        /// Company certificate.
        /// </summary>
        CertificateTypeCCC,

        /// <summary>
        /// Hardware certificate.
        /// </summary>
        CertificateTypeHWC,

        /// <summary>
        /// Regulatory data certificate.
        /// </summary>
        CertificateTypeRDC
    }
}
