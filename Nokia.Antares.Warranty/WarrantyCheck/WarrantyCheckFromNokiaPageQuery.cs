/*
 * Posts an IMEI as a form field to a public warranty page and pulls the warranty status text out
 * of the script in the returned HTML. Unlike the supply chain commands, it uses no shared proxy,
 * cookies or credentials, and it does not wrap network exceptions.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Nokia.Antares.Query;

namespace Nokia.Antares.Warranty.WarrantyCheck
{
    /// <summary>
    /// Query to check warranty status for a specified IMEI.
    /// </summary>
    [WarrantyContract]
    public sealed class WarrantyCheckFromNokiaPageQuery : Query<string>
    {
        private readonly string imei;
        private readonly CultureInfo cultureInfo;

        public WarrantyCheckFromNokiaPageQuery(string imei)
            : this(imei, CultureInfo.CurrentCulture)
        {
        }

        public WarrantyCheckFromNokiaPageQuery(string imei, CultureInfo cultureInfo)
        {
            this.imei = imei;
            this.cultureInfo = cultureInfo;
        }

        protected override string ExecuteCore()
        {
            // The IMEI is placed into the form body as it is, with no URL encoding, and sent as
            // ASCII.
            var param = Encoding.ASCII.GetBytes(string.Format("serialNumber={0}", imei));
            // Culture names use hyphens, but the locale parameter is built with underscores: en-US
            // becomes en_US.
            string uri = string.Format("http://www.vendor.example/wal/warranty/index?locale={0}", cultureInfo.ToString().Replace("-", "_"));

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength has to be set before GetRequestStream opens the request body.
            request.ContentLength = param.Length;
            using (var reqStream = request.GetRequestStream())
            {
                reqStream.Write(param, 0, param.Length);
                reqStream.Close();
            }

            WebResponse response = request.GetResponse();

            String responseString;
            Stream resStream = response.GetResponseStream();
            if (resStream == null)
            {
                throw new InvalidOperationException("Could not get response from server.");
            }

            using (var reader = new StreamReader(resStream, Encoding.UTF8))
            {
                responseString = reader.ReadToEnd();
                reader.Close();
                response.Close();
            }

            // Captures the quoted value after var warrantyStatus, ignoring case; for var
            // warrantyStatus = "In warranty"; the result is In warranty. The [^<]* keeps the
            // capture from crossing a '<'.
            Match match = Regex.Match(responseString, "var warrantyStatus = \"([^<]*)\"", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new InvalidOperationException("Unable to verify warranty for this device.");
            }

            return match.Groups[1].Value;
        }
    }
}
