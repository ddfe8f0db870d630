/*
 * Exposes a WarningDisplay whose Execute runs on a BackgroundWorker, and lets callers add or
 * remove keyed, coloured messages on it. Execute starts the worker once. The public add and remove
 * methods refuse keys containing "driver" or "MESCALIB", while the internal FromCore variants and
 * ClearDisplayMessage pass straight through to the display.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
namespace Nokia.Marvin.Utilities.UI
{
    public class DisplayCard
    {
        private WarningDisplay Display;
        /// <summary>
        /// This field is static, so it is shared by all instances: after the first Execute in the
        /// process, later calls on any DisplayCard start nothing.
        /// </summary>
        private static bool isinit = false;
        private static bool threadsuspended = false;
        private Thread thread;
        public bool IsInitialized
        {
            get { return isinit; }
        }
        private BackgroundWorker BackgroundWorker1 = new BackgroundWorker();
        public DisplayCard()
        {
            Display = new WarningDisplay();
            BackgroundWorker1.DoWork += new DoWorkEventHandler(BackgroundWorker1_DoWork);
            BackgroundWorker1.WorkerSupportsCancellation = true;
        }
        [STAThread]
        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Display.Execute();
        }
        internal void Execute()
        {
            if (!isinit)
            {
                BackgroundWorker1.RunWorkerAsync();
                isinit = true;
            }
        }       
        public bool CheckKeyExist(string key)
        {
            return Display.CheckIfGivenMessageExist(key);
        }
        public void AddDisplayMessage(string key, string value, Color color)
        {
            // The check is a case-sensitive substring match, so "MESCALIB_X" is rejected but
            // "Driver" is allowed.
            if (key.Contains("driver") || key.Contains("MESCALIB"))
                throw new System.InvalidOperationException("Sorry, You cannot add or remove this key: " + key);
            Display.AddWarningMessage(key, value, color);
        }
        public void RemoveDisplayMessage(string key)
        {
            if (key.Contains("driver") || key.Contains("MESCALIB"))
                throw new System.InvalidOperationException("Sorry, You cannot add or remove this key: " + key);
            Display.RemoveWarningMessage(key);
        }
        internal void AddDisplayMessageFromCore(string key, string value, Color color)
        {
            Display.AddWarningMessage(key, value, color);
        }
        internal void RemoveDisplayMessageFromCore(string key)
        {
            Display.RemoveWarningMessage(key);
        }
        internal void ClearDisplayMessage()
        {
            Display.ClearWarningMessage();
        }
        internal void StopDisplayCard()
        {
            // This only requests cancellation; isinit stays true, so Execute will not start the
            // worker again.
            BackgroundWorker1.CancelAsync();
        }
    }
}
