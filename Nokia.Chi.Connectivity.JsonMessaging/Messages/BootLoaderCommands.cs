using System;

namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    /// <summary>
    /// Sends plain-text bootloader commands through SendSynchronous. After ContinueBoot or
    /// MmosStartCommand the messaging reference is cleared, and every later send on this instance
    /// is skipped.
    /// </summary>
    public class BootLoaderCommands
    {
        private IJsonMessaging jsonMessaging; 

         public BootLoaderCommands(IJsonMessaging jsonMessaging) { if (this.jsonMessaging == null) { this.jsonMessaging = jsonMessaging; } }
        

        /// <summary>
        /// Query version from bootloader.
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <exception cref="System.Exception">Thrown if the messaging fails or the response is invalid.</exception>
        public void InfoQuery(TimeSpan timeSpan)
        {
            string msg = "NOKV";
            // With no messaging instance this returns without sending and without error.
            if (jsonMessaging != null)
            {
                try
                {
                    string _result = jsonMessaging.SendSynchronous(msg, timeSpan);
                    // The reply must repeat the command letter at index 3. 'V' confirms this
                    // command.
                    if (_result[3] != 'V') //Verify message respond to NOKV
                    {
                        throw new Exception("Device boot:InfoQuery:Invalid response from device, incorrect message id");
                    }
                }
                catch (Exception te)
                {
                    // Every failure, including the id mismatch above, is rethrown as a plain
                    // Exception that keeps only the original message text.
                    throw new Exception("Device boot:InfoQuery: failure in jsonMessaging! Error:" + te.Message);
                }
            }
        }
        /// <summary>
        /// Boot App Command: Reboot Request to Phone Info Application
        /// </summary>
        /// <param name="timeSpan"></param>
        public void RebootToPhoneInfoAppReq(TimeSpan timeSpan)
        {
            string msg = "NOKP";
            if (jsonMessaging != null)
            {
                try
                {
                    // Failures are ignored because the device may not answer this command.
                    jsonMessaging.SendSynchronous(msg, timeSpan);
                   
                }
                catch (Exception)
                {
                    //no response
                } 
            }
        }

        /// <summary>
        /// Boot App Command: Continue To Boot
        /// </summary>
        /// <param name="timeSpan"></param>
        public void ContinueBoot(TimeSpan timeSpan)
        {

            string msg = "NOKA";
            if (jsonMessaging != null)
            {
                try
                {
                    jsonMessaging.SendSynchronous(msg, timeSpan);
                }
                catch (Exception)
                {
                    //no response
                }
                finally
                {
                    // Cleared even when the send fails, so this instance sends nothing afterwards.
                    jsonMessaging = null;
                }// end exception
            } // end jsonMessaging          
        }
        /// <summary>
        ///  Boot App Command: Disable Timeouts
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <exception cref="System.Exception">Thrown if the response from the device is invalid.</exception>
        public void DisableTimeouts(TimeSpan timeSpan)
        {
            string msg = "NOKD";
            string _result = string.Empty;
            if (jsonMessaging != null)
            {
                // Unlike InfoQuery, failures from the send propagate unwrapped.
                _result = jsonMessaging.SendSynchronous(msg, timeSpan);
                if (_result[3] != 'D') //Verify message respond to NOKD
                {
                    throw new Exception("Device boot:DisableTimeouts:Invalid response from device, incorrect message id");
                }
            }
        }

        /// <summary>
        /// Reboot to MMOS.
        /// </summary>
        /// <param name="timeSpan"></param>
        public void MmosStartCommand(TimeSpan timeSpan)
        {
            string msg = "NOKY";

            if (jsonMessaging != null)
            {
                try
                {
                    jsonMessaging.SendSynchronous(msg, timeSpan);
                }
                catch (Exception)
                {
                    //no response from device, probably it's restarting
                }
                finally
                {
                    jsonMessaging = null;
                }// end exception
            } // end jsonMessaging          
        }

        /// <summary>
        /// Reads the PSN.
        /// </summary>
        /// <returns></returns>
        public string ReadPsn(TimeSpan timeSpan)
        {
            string msg = "NOKX" + "PHL" + "PSN" + '\0'; 
            string _result = string.Empty;
            if (jsonMessaging != null)
            {
                _result = jsonMessaging.SendSynchronous(msg, timeSpan);
            }

            // Drops the first 8 characters and the last one, then any trailing NULs. A
            // 20-character reply yields characters 8 to 18. A reply shorter than 9 characters, or
            // the empty default, makes Substring throw.
            return _result.Substring(8, _result.Length - 1 - 8).TrimEnd('\0');
        } // end readPsn
    } // end class 
} // end namespace
