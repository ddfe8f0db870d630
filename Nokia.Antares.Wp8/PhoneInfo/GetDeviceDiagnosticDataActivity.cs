/*
 * Builds a newline-joined text report. It first switches the device to normal mode, then runs
 * queries for type designator, product code, software version and NCSd version. It adds one line
 * for every file under the current working directory, giving the file's version and debug flag.
 * The report is also written to Trace before it is returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Nokia.Antares.Activity;
using Nokia.Antares.Wp8.ModeChange;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A tool to get device diagnostic data.
    /// </summary>
    [PhoneMode(PhoneMode.Unspecified), Wp8Contract]
    public class GetDeviceDiagnosticDataActivity : Activity<String>
    {
        #region Variables

        [Dependency]
        internal IActionContext ActionContext;

        #endregion

        #region Methods

        /// <summary>
        /// Performs activities that reads device diagnostic data.
        /// </summary>
        protected override String ExecuteCore()
        {
            List<String> result = new List<String>();

            // Initialize device.
            this.ActionContext.Execute(new SwitchToNormalModeActivity(), this.CancellationToken);

            // Each query runs through the action context before its Result is read, and the order
            // of these blocks sets the order of the report lines.
            ReadTypeDesignatorQuery typeDesignatorQuery = new ReadTypeDesignatorQuery();
            this.ActionContext.Execute(typeDesignatorQuery, this.CancellationToken);
            result.Add("Type: " + typeDesignatorQuery.Result);

            ReadProductCodeQuery productCodeQuery = new ReadProductCodeQuery();
            this.ActionContext.Execute(productCodeQuery, this.CancellationToken);
            result.Add("Code: " + productCodeQuery.Result);

            ReadSwVersionQuery swVersionQuery = new ReadSwVersionQuery();
            this.ActionContext.Execute(swVersionQuery, this.CancellationToken);
            result.Add("Sw ver: " + swVersionQuery.Result);

            ReadNcsdVersionQuery ncsdVersionQuery = new ReadNcsdVersionQuery();
            this.ActionContext.Execute(ncsdVersionQuery, this.CancellationToken);
            result.Add("NCSd ver: " + ncsdVersionQuery.Result);

            // Searches all subdirectories recursively; each file yields one line of the form
            // "File: path version isDebug".
            result.AddRange(Directory.GetFiles(Directory.GetCurrentDirectory(), "*", SearchOption.AllDirectories).Select(file => String.Format("File: {0} {1} {2}", file, FileVersionInfo.GetVersionInfo(file).FileVersion, FileVersionInfo.GetVersionInfo(file).IsDebug)));

            var final = String.Join(Environment.NewLine, result);

            Trace.WriteLine(final);

            return final;
        }

        #endregion
    }
}
