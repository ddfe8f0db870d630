/*
 * Runs device self-tests by exchanging request and response messages with the SosTest resource:
 * touch, display test pictures, keypad, LEDs, speaker calibration, display colour and white-point
 * calibration, proximity and touch firmware. Most public methods check that the instance is
 * initialized and not released, then build a request whose message id comes from SuMsgId and whose
 * first payload byte selects the operation. They send it with SendAndReceive under the shared
 * myTimeSpan and turn any messaging exception into TimeoutException. A reply flagged as a common
 * message becomes ChiDeviceAuthenticationException or ChiDeviceException. Otherwise byte 0 of
 * IsiData is the status, and later bytes are parsed at fixed offsets into result objects. The
 * white-point methods route the same steps through StartTesting and HandleMsg instead, and no call
 * keeps state for a later one.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.IO.Ports;
using System;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi.Product.UserInterface;

namespace Nokia.Chi.Product.UserInterface
{
    public partial class ChiUserInterface
    {
        #region 1. Touch test

        /// <summary>
        /// Sends SU_TOUCH_TEST_REQ with operation byte 0x00 and returns byte 0 of the reply as the
        /// status, widened from a byte so it lies in 0–255; nothing else in the reply is read.
        /// TouchTestResultRead and TouchTestStop send the same message id with 0x01 and 0x02, and
        /// no state links the three calls.
        /// </summary>
        public int TouchTestStart()
        {
            // Initialization is tested before release. Release(bool) clears initialized at the
            // moment it sets released, so a fully released instance fails here with
            // InvalidOperationException before the disposed check below is reached.
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            // The request is addressed to the SosTest resource; the message id picks the test
            // family, and the two payload bytes that follow are the operation byte and a zero
            // spare byte.
            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_TOUCH_TEST_REQ;
            request += (byte)0x00;
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                // Waits on myTimeSpan, the per-instance timeout shared by every test method; it
                // starts at 5 seconds and changes through ResponseTimeout or ConfigureTimeout.
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                // Every exception from SendAndReceive, whatever its type, is rethrown as
                // TimeoutException carrying the original message text; the original exception is
                // not attached as InnerException, so callers get only that text.
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    // When HelperFunctions flags the reply as a common message, no status is read:
                    // the authentication case throws ChiDeviceAuthenticationException and every
                    // other common reply throws ChiDeviceException.
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            // Byte 0 of IsiData is the status; an empty IsiData makes this index throw
            // IndexOutOfRangeException rather than a messaging exception.
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            // The status goes to standard output as well as to the trace, so console hosts see it
            // too.
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }


        /// <summary>
        /// Sends SU_TOUCH_TEST_REQ with operation byte 0x05 and reads two 16-bit values into a
        /// TouchConf. Xmax and Ymax are filled only when the status is 0 and the reply reports
        /// exactly one sub-block; any other reply returns a TouchConf with whatever its constructor
        /// leaves, and the status itself is only logged.
        /// </summary>
        public TouchConf TouchTestConfigurationRead()
        {
            int index;
            int numberOfSb;

            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);


            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_TOUCH_TEST_REQ;
            request += (byte)0x05;
            // Operation byte 0x05 is the only difference from the TouchTestStart request.
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            // Reading the message.
            index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            ++index;

            // Byte 1 is the sub-block count, read as an unsigned byte.
            numberOfSb = (Byte)response.IsiData[index];
            trace.TraceVerbose("Number of SB's: " + numberOfSb);


            var touchConf = new TouchConf();
            // Offsets for a successful reply with one sub-block: byte 0 status, byte 1 count,
            // bytes 2–5 skipped, Xmax from bytes 6–7 and Ymax from bytes 8–9, each pair given to
            // MsLsToWord with the earlier byte first. A reply shorter than 10 bytes throws
            // IndexOutOfRangeException.
            if (responseStatus == 0 && numberOfSb == 1)
            {
                // index goes from 1 to 6, past the four bytes between the count and Xmax.
                index = index + 5;
                touchConf.Xmax = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
                trace.TraceVerbose("Touch Xmax: " + touchConf.Xmax);

                // The two increments step over the Xmax bytes so index lands on Ymax at byte 8.
                ++index;
                ++index;
                touchConf.Ymax = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
                trace.TraceVerbose("Touch Ymax: " + touchConf.Ymax);

            }

            return touchConf;
        }

        /// <summary>
        /// Sends SU_TOUCH_TEST_REQ with operation byte 0x01 and turns each sub-block of the reply
        /// into one TouchEvent. The status comes back through the out parameter, and the events are
        /// decoded from the sub-block count alone, whatever that status is.
        /// </summary>
        public TouchEvent[] TouchTestResultRead(out int responseStatus)
        {
            int index;
            int numberOfSb;

            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);


            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_TOUCH_TEST_REQ;
            // Operation byte 0x01 selects the result read, with the same zero spare byte as the
            // other touch requests.
            request += (byte)0x01;
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            // Reading the message.
            index = 0;
            // The out parameter is set before any parsing, so it holds the device status even when
            // the count is zero and an empty array comes back.
            responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            ++index;

            numberOfSb = (Byte)response.IsiData[index];
            trace.TraceVerbose("Number of SB's (and events): " + numberOfSb);

            // The array length comes from one byte, so it is 0–255; a count of 0 yields an empty
            // array and skips the parse. Every slot gets a new TouchEvent first, so no element is
            // null.
            TouchEvent[] touchEvents = new TouchEvent[numberOfSb];
            for (int i = 0; i < numberOfSb; i++) { touchEvents[i] = new TouchEvent(); }
            if (numberOfSb > 0)
            {
                for (int i = 0; i < numberOfSb; i++)
                {
                    // Skip sub block info.
                    index = index + 3;
                    // Each event takes 8 bytes: from the last byte read, index moves 3 ahead,
                    // leaving two bytes unread, then X (2 bytes), Y (2), pressure (1) and state
                    // (1). With two events the first reads X from bytes 4–5, Y 6–7, pressure 8 and
                    // state 9, the second X from 12–13, Y 14–15, pressure 16 and state 17; bytes
                    // 2–3 and 10–11 are skipped.
                    touchEvents[i].Xcordinate = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
                    trace.TraceVerbose("Event: " + i + " Xcordinate: " + touchEvents[i].Xcordinate);

                    ++index;
                    ++index;
                    touchEvents[i].Ycordinate = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
                    trace.TraceVerbose("Event: " + i + " Ycordinate: " + touchEvents[i].Ycordinate);

                    ++index;
                    ++index;
                    // Pressure is a single unsigned byte, 0–255.
                    touchEvents[i].Pressure = (Byte)response.IsiData[index];
                    trace.TraceVerbose("Event: " + i + " Pressure: " + touchEvents[i].Pressure);

                    ++index;
                    // The raw byte is cast to TouchEvent.TouchStates without a range check, so a
                    // value with no named member keeps its number.
                    touchEvents[i].TouchState = (TouchEvent.TouchStates)response.IsiData[index];
                    trace.TraceVerbose("Event: " + i + " TouchState: " + touchEvents[i].TouchState);
                }
            }

            return touchEvents;
        }

        /// <summary>
        /// Sends SU_TOUCH_TEST_REQ with operation byte 0x02 and returns the status byte; like
        /// TouchTestStart it reads nothing past byte 0.
        /// </summary>
        public int TouchTestStop()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_TOUCH_TEST_REQ;
            request += (byte)0x02;
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }
        #endregion

        #region 2. Display test
        /// <summary>
        /// Converts the DisplayPattern to its int value and delegates to the int overload, which
        /// repeats the initialization and release checks and does the messaging.
        /// </summary>
        public int DisplayTestPicture(int dispID, DisplayPattern pattern)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            return this.DisplayTestPicture(dispID, (int)pattern);
        }

        /// <summary>
        /// Sends SU_DISPLAY_TEST_IMAGE_REQ with two payload bytes, the display id and then the
        /// pattern number, with no spare byte, and returns the status byte. Both arguments are cast
        /// to byte without a range check, so only their low 8 bits are sent: a dispID of 257 goes
        /// out as 1.
        /// </summary>
        public int DisplayTestPicture(int dispID, int pattern)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage txMessage = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            txMessage.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            txMessage.MessageId = (byte)SuMsgId.SU_DISPLAY_TEST_IMAGE_REQ;
            txMessage += (byte)dispID;
            trace.TraceVerbose("DisplayID: " + dispID);
            txMessage += (byte)pattern;
            trace.TraceVerbose("Test picture: " + pattern);
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(txMessage, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage isiResponse;
            try
            {
                isiResponse = iChiMessaging.SendAndReceive(txMessage, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isiResponse, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(isiResponse))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(isiResponse))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            int index = 0;
            // The status is read into an int here, but it is still the single byte at offset 0.
            int responseStatus = (int)isiResponse.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        #endregion

        #region 3. Keypad test

        /// <summary>
        /// Sends SU_KEYPAD_TEST_REQ with operation byte 0x0F and a zero byte, and returns the
        /// status byte. KeypadTestStop and KeypadResultRead use the same message id with 0x10 and
        /// 0x0E.
        /// </summary>
        public int KeypadTestStart()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_KEYPAD_TEST_REQ;
            request += (byte)0x0F;
            request += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }


        /// <summary>
        /// Sends SU_KEYPAD_TEST_REQ with operation byte 0x10 and returns the status byte; nothing
        /// else in the reply is read.
        /// </summary>
        public int KeypadTestStop()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_KEYPAD_TEST_REQ;
            request += (byte)0x10;
            request += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        /// <summary>
        /// Sends SU_KEYPAD_TEST_REQ with operation byte 0x0E and decodes the key events into a
        /// KeypadResult. KeypadResultStatus is always set from byte 0. ScanCode and State are
        /// created only when that status is 0 and byte 1 reports exactly one sub-block, so on any
        /// other reply they keep whatever KeypadResult's constructor leaves.
        /// </summary>
        public KeypadResult KeypadResultRead()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_KEYPAD_TEST_REQ;
            request += (byte)0x0E;
            request += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            var keyResult = new KeypadResult();
            keyResult.KeypadResultStatus = (int)response.IsiData[index];
            trace.TraceVerbose("Response status: " + keyResult.KeypadResultStatus);
            Console.WriteLine("Response status: " + keyResult.KeypadResultStatus);

            ++index;
            trace.TraceVerbose("Sub blocks in response: " + response.IsiData[index]);

            // Layout of a successful reply: byte 0 status, byte 1 sub-block count, bytes 2–4
            // skipped, byte 5 the event count, then 4 bytes per event. Event i has its scan code
            // in bytes 6+4i and 7+4i, one unread byte at 8+4i and its state at 9+4i. With two
            // events the codes sit at bytes 6–7 and 10–11 and the states at bytes 9 and 13.
            if (keyResult.KeypadResultStatus == 0x00 && response.IsiData[index] == 0x01)
            {
                // skip SB status data
                index += 4;

                // Read thumb count
                var thumbCount = (Int32)(response.IsiData[index]);
                trace.TraceVerbose("Events in response: " + thumbCount);

                // Initialize arrays
                keyResult.ScanCode = new int[thumbCount];
                // Both arrays are sized from one byte, so a reply holds at most 255 events, and a
                // count of 0 leaves them empty but not null.
                keyResult.State = new KeypadState[thumbCount];


                for (var i = 0; i < thumbCount; i++)
                {
                    ++index;
                    keyResult.ScanCode[i] = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
                    index += 3;
                    // The state byte is cast to KeypadState without a range check, so unknown
                    // values keep their number.
                    keyResult.State[i] = (KeypadState)response.IsiData[index];
                    trace.TraceVerbose("Event: " + i + " Code: " + (int)keyResult.ScanCode[i] + " State: " + keyResult.State[i]);
                }
            }

            return keyResult;
        }

        #endregion

        #region 4. LED test

        /// <summary>
        /// Sends SU_LED_TEST_CONTROL_REQ with operation byte 0x01, a zero byte and four 0xFF bytes,
        /// which is the layout LedControlOff builds with every byte of its channel mask set to
        /// 0xFF. Returns the status byte.
        /// </summary>
        public int AllLedOff()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_LED_TEST_CONTROL_REQ;
            request += (byte)0x01;
            request += (byte)0x00;
            request += (byte)0xFF;
            request += (byte)0xFF;
            request += (byte)0xFF;
            request += (byte)0xFF;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        /// <summary>
        /// Sends SU_LED_TEST_CONTROL_REQ with operation byte 0x01, a zero second byte and the
        /// 32-bit channels value as four bytes taken by HiByte, HMidByte, LMidByte and LoByte in
        /// that order. Only the status byte of the reply is returned.
        /// </summary>
        public int LedControlOff(UInt32 channels)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_LED_TEST_CONTROL_REQ;
            // The second byte is the slot LedControlOn fills with the intensity; here it is always
            // 0.
            request += (byte)0x01;
            request += (byte)0x00;
            request += (byte)HelperFunctions.HiByteOfDWord(channels);
            request += (byte)HelperFunctions.HMidByteOfDWord(channels);
            request += (byte)HelperFunctions.LMidByteOfDWord(channels);
            request += (byte)HelperFunctions.LoByteOfDWord(channels);
            // Channels are logged in decimal here, while LedControlOn logs them in binary.
            trace.TraceVerbose("Channels to put off: " + channels);
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        /// <summary>
        /// Sends SU_LED_TEST_CONTROL_REQ with operation byte 0x02. The second byte carries the
        /// intensity where LedControlOff sends 0, and the channel mask follows in the same
        /// four-byte order. Returns the status byte.
        /// </summary>
        public int LedControlOn(UInt32 channels, int intensity)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            trace.TraceVerbose("Intensity: " + intensity);
            // Intensity is clamped, not rejected: 150 is sent as 100 and -5 as 0, each with a
            // warning, so the value always fits the single byte it is cast to.
            if (intensity > 100)
            {
                trace.TraceWarning("Intensity set to 100, was over.");
                intensity = 100;
            }

            if (intensity < 0)
            {
                trace.TraceWarning("Intensity set to 0, was under.");
                intensity = 0;
            }

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_LED_TEST_CONTROL_REQ;
            request += (byte)0x02;
            // The clamped intensity goes out as one byte, 0–100.
            request += (byte)intensity;
            request += (byte)HelperFunctions.HiByteOfDWord(channels);
            request += (byte)HelperFunctions.HMidByteOfDWord(channels);
            request += (byte)HelperFunctions.LMidByteOfDWord(channels);
            request += (byte)HelperFunctions.LoByteOfDWord(channels);

            // The mask is logged in base 2 so each set bit is visible: channels 5 logs as 101.
            trace.TraceVerbose("Channels: " + Convert.ToString((long)channels, 2));
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        /// <summary>
        /// Sends SU_LED_TEST_CONFIGURE_READ_REQ and returns the LED channels with their labels.
        /// Status is always copied into the result. The channel arrays and LedChannelsAmount are
        /// set only when the status is 0, so callers must check Status before reading them.
        /// </summary>
        public LedChannels LedConfRead()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_LED_TEST_CONFIGURE_READ_REQ;
            // Two zero payload bytes; the configure-read request carries no parameters.
            request += (byte)0x00;
            request += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));


            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            int channelTobeRead;

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            var ledChannelConf = new LedChannels();
            ledChannelConf.Status = responseStatus;
            // On a non-zero status nothing past byte 0 is parsed, and LedChannel and
            // LedChannelName keep whatever the LedChannels constructor leaves.
            if (responseStatus == 0x00)
            {
                // Byte 1 is the number of channel sub-blocks, one per LED channel.
                index++;
                var ledChSbAmount = (Byte)response.IsiData[index];
                trace.TraceVerbose("Sub block amount: " + ledChSbAmount);

                // Both arrays take their size from the same count, so they always have equal
                // length, at most 255.
                ledChannelConf.LedChannel = new uint[ledChSbAmount];
                ledChannelConf.LedChannelName = new string[ledChSbAmount];
                int array_size = 0;
                ledChannelConf.LedChannelsAmount = ledChSbAmount;

                for (channelTobeRead = 0; channelTobeRead < ledChSbAmount; channelTobeRead++)
                {
                    // Each channel is found by scanning forward byte by byte for a byte equal to
                    // SU_LED_TEST_SB_LED_CHANNEL. Running off the end throws InvalidDataException,
                    // which is how a count larger than the sub-blocks present is reported. The
                    // first scan starts at the count byte; later scans start just after the
                    // previous label.
                    while (response.IsiData[index] != (Byte)SuSBId.SU_LED_TEST_SB_LED_CHANNEL)
                    {
                        index++;

                        if (index == response.IsiData.Length)
                        {
                            trace.TraceError("Sub block Amount OR SbID was not correct in response ISI message.");
                            throw new System.IO.InvalidDataException("Sub block Amount OR SbID was not correct in response ISI message.");
                        }
                    }


                    // Four increments move from the sub-block id to the channel value, leaving the
                    // three bytes after the id unread.
                    index++;
                    index++;
                    index++;
                    index++;
                    // Example: with the sub-block id at byte 2, the channel value comes from bytes
                    // 6–9 and the label length from byte 10. A length of 4 gives a 3-character
                    // label from bytes 11–13; byte 14 is stepped over and the next scan starts at
                    // byte 15.
                    ledChannelConf.LedChannel[channelTobeRead] = HelperFunctions.fourBytesToUInt32(response.IsiData[index],
                                                                                     response.IsiData[index + 1],
                                                                                     response.IsiData[index + 2],
                                                                                     response.IsiData[index + 3]);
                    index++;
                    index++;
                    index++;
                    index++;
                    // The length byte counts one more than the characters copied; a length of 1
                    // gives array_size 0 and 0 gives -1, and either way the name becomes empty.
                    array_size = (Byte)response.IsiData[index];
                    array_size--;           //null term

                    index++;

                    if (array_size > 0)
                    {
                        var channelLabel = new char[array_size];
                        for (int i = 0; i < array_size; i++)
                        {
                            // Each byte becomes one char directly, with no text encoding applied,
                            // and index advances past it.
                            channelLabel[i] = (char)response.IsiData[index++];
                        }

                        ledChannelConf.LedChannelName[channelTobeRead] = new string(channelLabel);
                    }
                    else
                    {
                        trace.TraceWarning("Channel: " + ledChannelConf.LedChannel[channelTobeRead] + " name was empty.");
                        ledChannelConf.LedChannelName[channelTobeRead] = string.Empty;
                    }

                    // Steps over the byte the decrement left out of the label, so the next scan
                    // starts after it.
                    index++;
                    trace.TraceVerbose("ID: " + channelTobeRead + " Channel: " + ledChannelConf.LedChannel[channelTobeRead] + " Name: " + ledChannelConf.LedChannelName[channelTobeRead]);

                }
            }
            return ledChannelConf;
        }
        #endregion

        #region 5. AUDIO

        /// <summary>
        /// Sends SU_AUDIO_CALIBRATION_IHF_REQ with operation byte 0x01 and a zero byte, and returns
        /// the status byte. The reply is awaited with the same myTimeSpan as every other request.
        /// </summary>
        public int AudioTestIhfSelfCalibrate()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;

            request.MessageId = (byte)SuMsgId.SU_AUDIO_CALIBRATION_IHF_REQ;
            request += (byte)0x01;
            request += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        #endregion
        #region 6. DISPLAY COLOR CALIBRATION
        /// <summary>
        /// Sends the calibration picture in one SU_DISPLAY_COLOR_CALIBRATION_REQ whose first
        /// payload bytes are 0x01 and 0x01, then returns the status byte. The sub-block carries box
        /// height, box width, column spacing, row spacing, two zero bytes, the row and column
        /// counts and one 4-byte entry per colour, in that order.
        /// </summary>
        public int DisplayCalibrationPicture(ColorCalibrationPicture colorCalibPicture)
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);


            // The grid must be complete before anything is built: 2 rows by 3 columns need exactly
            // 6 ColorDatas entries, and any mismatch throws InvalidDataException with the three
            // values in the message.
            if (colorCalibPicture.RowCount * colorCalibPicture.ColumnCount != colorCalibPicture.ColorDatas.Count)
            {
                string err = "Invalid amount of the Color data received: \n" +
                    " => This MUST be valid: RowCount * ColumnCount = ColorData.Count\n" +
                    "Now there is: \n" +
                    "\tRowCount: " + colorCalibPicture.RowCount + "\n" +
                    "\tColumnCount: " + colorCalibPicture.ColumnCount + "\n" +
                    "\tColorDatas.Count: " + colorCalibPicture.ColorDatas.Count;

                trace.TraceError(err);
                throw new System.IO.InvalidDataException(err);
            }

            // DISPLAY_COLOR_CALIBRATION_REQ (Set calibration image)
            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ;
            request += (byte)0x01;
            request += (byte)0x01;
            // Sub-block id 6 is written as a 16-bit value, MsOfWord before LsOfWord, followed by
            // the 16-bit sub-block size.
            request += HelperFunctions.MsOfWord(6);
            request += HelperFunctions.LsOfWord(6);
            // size counts the whole sub-block. The 2-byte id, 2-byte size, four 16-bit dimensions
            // (8), two zero bytes and the row and column count bytes make 16, plus 4 per colour,
            // so a 3 by 4 grid gives 16 + 12 * 4 = 64. The value is cast to UInt16, so only its
            // low 16 bits are sent.
            Int32 size = 16 + (colorCalibPicture.ColorDatas.Count * 4);
            request += HelperFunctions.MsOfWord((UInt16)size);
            request += HelperFunctions.LsOfWord((UInt16)size);
            // Each dimension is cast to UInt16 and sent as two bytes, so values outside 0–65535
            // keep only their low 16 bits.
            request += HelperFunctions.MsOfWord((UInt16)colorCalibPicture.BoxHeight);
            request += HelperFunctions.LsOfWord((UInt16)colorCalibPicture.BoxHeight);
            request += HelperFunctions.MsOfWord((UInt16)colorCalibPicture.BoxWidth);
            request += HelperFunctions.LsOfWord((UInt16)colorCalibPicture.BoxWidth);
            request += HelperFunctions.MsOfWord((UInt16)colorCalibPicture.SpaceBetweenColumns);
            request += HelperFunctions.LsOfWord((UInt16)colorCalibPicture.SpaceBetweenColumns);
            request += HelperFunctions.MsOfWord((UInt16)colorCalibPicture.SpaceBetweenRows);
            request += HelperFunctions.LsOfWord((UInt16)colorCalibPicture.SpaceBetweenRows);
            request += (byte)0x00;
            request += (byte)0x00;
            // Row and column counts go out as single bytes, so only counts up to 255 arrive
            // unchanged; the count check above runs on the untruncated values.
            request += (byte)colorCalibPicture.RowCount;
            request += (byte)colorCalibPicture.ColumnCount;
            // Each colour is red, green, blue and a zero pad byte, in list order, and each
            // component is cast to byte, keeping its low 8 bits.
            for (Int32 i = 0; i < colorCalibPicture.ColorDatas.Count; i++)
            {
                request += (byte)colorCalibPicture.ColorDatas[i].Red;
                request += (byte)colorCalibPicture.ColorDatas[i].Green;
                request += (byte)colorCalibPicture.ColorDatas[i].Blue;
                request += (byte)0x00;
            }
            // Frames here are logged at information level; TouchTestStart and the keypad, LED and
            // proximity methods log theirs at verbose level.
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));


            // Send request and process response
            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                // Same mapping as the other methods: any send failure becomes TimeoutException
                // with the messaging text appended.
                string err = "Timeout happened in method " + (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone() +
                    " and Exception from messaging was: " + e.Message + " ";

                trace.TraceError(err);
                throw new TimeoutException(err);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            Int32 index = 0;
            int responseStatus = (Int32)response.IsiData[index];
            trace.TraceInformation("Response status: " + responseStatus);

            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;

        }



        /// <summary>
        /// DisplayCalibrationMode
        /// </summary>
        public int SetDisplayCalibrationMode(ColorCalibrationMode colorCalibMode)
        {
            // Sends SU_DISPLAY_COLOR_CALIBRATION_REQ with first payload bytes 0x04 and 0x01 and a
            // mode sub-block of test phase, an ongoing flag and backlight intensity, and returns
            // the status byte. Unlike SetDisplayWbCalibrationMode it reads nothing past the
            // status, and its initialization checks run before the intensity check.
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);


            // check limits
            if ((colorCalibMode.BacklightIntensity > 100 || colorCalibMode.BacklightIntensity < 0))
            {
                // The accepted range is 0–100 inclusive. An out-of-range value throws
                // InvalidDataException and nothing is sent; LedControlOn clamps such values
                // instead.
                string err = "Calibration mode BacklightIntensity must be in limits 0-100\n" +
                    " => It is: " + colorCalibMode.BacklightIntensity;

                trace.TraceError(err);
                throw new System.IO.InvalidDataException(err);

            }
            // DISPLAY_COLOR_CALIBRATION_REQ (Set calibration mode)
            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ;
            request += (byte)0x04;
            request += (byte)0x01;
            // Sub-block id 8 is written as a literal here; it has the value of
            // SuSBId.SU_DISPLAY_CALIB_MODE, which SetDisplayWbCalibrationMode writes through the
            // enum.
            request += HelperFunctions.MsOfWord(8);
            request += HelperFunctions.LsOfWord(8);
            // The size 8 covers the 2-byte id, the 2-byte size, then phase, flag, intensity and a
            // zero pad byte, one each.
            Int32 size = 8;
            request += HelperFunctions.MsOfWord((UInt16)size);
            request += HelperFunctions.LsOfWord((UInt16)size);

            // TestPhase is cast straight to a byte, keeping its low 8 bits.
            request += (byte)colorCalibMode.TestPhase;

            // The bool is sent as the byte 1 or 0.
            if (colorCalibMode.TestOngoing)
            {
                request += (byte)0x01;
            }
            else
            {
                request += (byte)0x00;
            }

            request += (byte)colorCalibMode.BacklightIntensity;
            request += (byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));


            // Send request and process response
            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                string err = "Timeout happened in method " + (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone() +
                    " and Exception from messaging was: " + e.Message + " ";

                trace.TraceError(err);
                throw new TimeoutException(err);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            Int32 index = 0;
            trace.TraceInformation("Response status: " + response.IsiData[index]);

            Console.WriteLine("Response status: " + response.IsiData[index]);

            // Returns byte 0 of the reply, widened to int.
            return response.IsiData[index];
        }

        /// <summary>
        /// DisplayWriteCalibrationData
        /// </summary>
        public int DisplayWriteCalibrationData(ColorCalibrationData colorCalibData)
        {
            // Writes measured calibration entries in one SU_DISPLAY_COLOR_CALIBRATION_REQ whose
            // first payload bytes are 0x02 and 0x01, followed by a sub-block with id 7, then
            // returns the status byte. Identifier lengths and the entry count are checked while
            // the frame is built but before anything is sent, so a failed check leaves the device
            // untouched.
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            // DISPLAY_COLOR_CALIBRATION_REQ (Write calibration data)
            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ;
            request += (byte)0x02;
            request += (byte)0x01;
            request += HelperFunctions.MsOfWord(7);
            request += HelperFunctions.LsOfWord(7);
            // size is the whole sub-block: id and size (4), process and pad (2), date (6), three
            // 30-byte identifiers (90), two zero bytes (2) and the 4-byte count make 108, plus 16
            // per entry. Two entries give 108 + 32 = 140, and the 1000-entry maximum gives 16108,
            // which fits the UInt16 cast.
            Int32 size = 108 + (colorCalibData.CalibrationDatas.Count * 16);
            request += HelperFunctions.MsOfWord((UInt16)size);
            request += HelperFunctions.LsOfWord((UInt16)size);

            request += (byte)colorCalibData.CalibrationMeasurementProcess;
            request += (byte)0x00;

            // The date goes out as day and month bytes, a two-byte year and hour and minute bytes;
            // seconds are not sent. Every DateTime year fits the ushort cast.
            DateTime measurementDate = colorCalibData.MeasurementDate;
            request += (byte)measurementDate.Day;
            request += (byte)measurementDate.Month;
            request += HelperFunctions.MsOfWord((ushort)measurementDate.Year);
            request += HelperFunctions.LsOfWord((ushort)measurementDate.Year);
            request += (byte)measurementDate.Hour;
            request += (byte)measurementDate.Minute;

            // Each identifier may have at most 29 characters and is then written by StringToMsg
            // with a field size of 30; a longer one throws InvalidDataException, and a null one
            // fails on Length with NullReferenceException.
            if (colorCalibData.CameraId.Length > 29 || colorCalibData.SpectometerId.Length > 29 || colorCalibData.TesterId.Length > 29)
            {

                string lenErr = "Too long camera Id: " + colorCalibData.CameraId.Length +
                                ", spectometer id " + colorCalibData.SpectometerId.Length +
                                "or tester id:" + colorCalibData.TesterId.Length +
                                "=> Valid range is between 1 - 29";

                trace.TraceError(lenErr);
                throw new System.IO.InvalidDataException(lenErr);
            }

            // StringToMsg appends through the ref parameter, so request is extended in place, in
            // camera, SpectometerId, tester order.
            HelperFunctions.StringToMsg(ref request, colorCalibData.CameraId, 30);
            HelperFunctions.StringToMsg(ref request, colorCalibData.SpectometerId, 30);
            HelperFunctions.StringToMsg(ref request, colorCalibData.TesterId, 30);

            // Two zero bytes come between the identifiers and the entry count.
            request += (byte)0x00;
            request += (byte)0x00;

            // Between 1 and 1000 entries are accepted; 0 or more than 1000 throws
            // InvalidDataException before the request is sent.
            if (colorCalibData.CalibrationDatas.Count == 0 || colorCalibData.CalibrationDatas.Count > 1000)
            {
                string cal = "CalibrationData failure: " + colorCalibData.CalibrationDatas.Count;
                trace.TraceError(cal);
                throw new System.IO.InvalidDataException(cal);
            }
            // The count is sent as a full 32-bit value in four bytes, even though it never exceeds
            // 1000.
            request += (byte)HelperFunctions.HiByteOfDWord((uint)colorCalibData.CalibrationDatas.Count);
            request += (byte)HelperFunctions.HMidByteOfDWord((uint)colorCalibData.CalibrationDatas.Count);
            request += (byte)HelperFunctions.LMidByteOfDWord((uint)colorCalibData.CalibrationDatas.Count);
            request += (byte)HelperFunctions.LoByteOfDWord((uint)colorCalibData.CalibrationDatas.Count);

            foreach (CalibrationDataMeasured calibData in colorCalibData.CalibrationDatas)
            {
                request += calibData.Red;
                request += calibData.Green;
                request += calibData.Blue;
                request += (byte)0x00;

                // Each value is rounded to three decimals with banker's rounding, scaled by 65536
                // and truncated to uint, so the low 16 bits carry the fraction. Example: X =
                // 0.3127 rounds to 0.313, and 0.313 * 65536 = 20512.768 is sent as 20512.
                uint x = (uint)((System.Math.Round(calibData.X, 3, MidpointRounding.ToEven) * 65536));
                uint y = (uint)((System.Math.Round(calibData.Y, 3, MidpointRounding.ToEven) * 65536));
                uint z = (uint)((System.Math.Round(calibData.Z, 3, MidpointRounding.ToEven) * 65536));

                // The scaled values follow the colour bytes and pad as four bytes each, X then Y
                // then Z, making the 16 bytes per entry counted in size.
                request += HelperFunctions.HiByteOfDWord(x);
                request += HelperFunctions.HMidByteOfDWord(x);
                request += HelperFunctions.LMidByteOfDWord(x);
                request += HelperFunctions.LoByteOfDWord(x);
                request += HelperFunctions.HiByteOfDWord(y);
                request += HelperFunctions.HMidByteOfDWord(y);
                request += HelperFunctions.LMidByteOfDWord(y);
                request += HelperFunctions.LoByteOfDWord(y);
                request += HelperFunctions.HiByteOfDWord(z);
                request += HelperFunctions.HMidByteOfDWord(z);
                request += HelperFunctions.LMidByteOfDWord(z);
                request += HelperFunctions.LoByteOfDWord(z);

            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));


            // Send request and process response
            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, this.myTimeSpan);
            }
            catch (Exception e)
            {
                string err = "Timeout happened in method " + (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone() +
                    " and Exception from messaging was: " + e.Message + " ";

                trace.TraceError(err);
                throw new TimeoutException(err);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            Int32 index = 0;
            trace.TraceInformation("Response status: " + response.IsiData[index]);

            Console.WriteLine("Response status: " + response.IsiData[index]);

            // Returns byte 0 of the reply widened to int; no other reply bytes are read.
            return response.IsiData[index];

        }

        /// <summary>
        /// DisplayCalibrationTargetsRead
        /// </summary>
        public DisplayCalibTargetsData DisplayCalibrationTargetsRead()
        {
            // Reads the calibration targets with SU_DISPLAY_COLOR_CALIBRATION_REQ and operation
            // byte 0x03. The result always carries the status. The twelve values are filled only
            // when at least one sub-block is present, and a status of 0 with no sub-block throws
            // ChiDeviceException.
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ;
            request += (byte)0x03;
            request += (byte)0x00;

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));


            // Send request and process response
            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                string err = "Timeout happened in method " + (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone() +
                    " and Exception from messaging was: " + e.Message + " ";

                trace.TraceError(err);
                throw new TimeoutException(err);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }


            Int32 index = 0;
            // The post-increment reads byte 0 and leaves index at 1.
            int status = (Int32)response.IsiData[index++];

            trace.TraceInformation("Response status: " + status);
            Console.WriteLine("Response status: " + status);

            // Data init
            DisplayCalibTargetsData result = new DisplayCalibTargetsData();
            result.testStatus = status;

            // nbOfSb comes from byte 1, and index moves on to 2, the first byte of the sub-block
            // id.
            int nbOfSb = (Int32)response.IsiData[index++];
            // When the count is above zero only the first sub-block is parsed; any further ones
            // are ignored.
            if (nbOfSb > 0)
            {
                // Check the sub block check is in place.
                int subBlock = (Int32)(HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]));

                // The sub-block id came from bytes 2–3; any id but SU_DISPLAY_CALIB_OBJECTS throws
                // ChiDeviceException instead of being parsed.
                if (subBlock != (int)SuSBId.SU_DISPLAY_CALIB_OBJECTS)
                {
                    trace.TraceError("Unknown subblock {0}!", subBlock);
                    throw new ChiDeviceException("Unknown subblock: " + subBlock);
                }
                // Skips bytes 4–5 so the first value starts at byte 6.
                index += 2;

                // Each value is four bytes joined by fourBytesToUInt32 and divided by 65536. C#
                // evaluates arguments left to right, so the four index++ reads take consecutive
                // bytes in order. A value of 20480 becomes 0.3125. The twelve values span bytes
                // 6–53, so a reply needs at least 54 bytes.
                result.WhitePoint.X = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.WhitePoint.Y = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.WhitePoint.Z = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);

                // The reply order is white, red, blue, green, and the assignments must follow it
                // exactly.
                result.RedPoint.X = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.RedPoint.Y = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.RedPoint.Z = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);


                // Blue comes before green in the reply, the reverse of the usual red, green, blue
                // naming.
                result.BluePoint.X = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.BluePoint.Y = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.BluePoint.Z = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);


                result.GreenPoint.X = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.GreenPoint.Y = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);
                result.GreenPoint.Z = ((float)(HelperFunctions.fourBytesToUInt32(response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++],
                                                                             response.IsiData[index++])) / 65536);

            }
            else if (result.testStatus == 0x00)
            {
                // A status of 0 without a sub-block is an error; a non-zero status without one
                // returns a result that holds only testStatus.
                trace.TraceError("Subblock missing from Dislay calibration resp reply");
                throw new ChiDeviceException("Subblock missing from DISPLAY_COLOR_CALIBRATION reply");
            }

            return result;
        }

        /// <summary>
        /// DisplayCalibrationDelete
        /// </summary>
        public int DisplayCalibrationDelete()
        {
            // Sends SU_DISPLAY_COLOR_CALIBRATION_REQ with operation byte 0x05 and a zero byte, and
            // returns the status byte.
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ;
            request += (byte)0x05;
            request += (byte)0x00;


            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));


            // Send request and process response
            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                string err = "Timeout happened in method " + (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone() +
                    " and Exception from messaging was: " + e.Message + " ";

                trace.TraceError(err);
                throw new TimeoutException(err);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);

                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            Int32 index = 0;
            // index++ leaves index at 1, but nothing past the status is read.
            int status = (Int32)response.IsiData[index++];

            trace.TraceInformation("Response status: " + status);
            Console.WriteLine("Response status: " + status);

            return status;
        }
        #endregion


        #region 7. DISPLAY-WB-RGB-Y CALIBRATION

        /// <summary>
        /// Starts the white-point mode and reads the base values the device returns. It uses
        /// StartTesting and HandleMsg, so the initialization and release checks, logging and error
        /// mapping happen there, and methodName is set for their messages.
        /// </summary>
        public DisplayWbData SetDisplayWbCalibrationMode(ColorCalibrationMode calibMode)
		{
            string err;
            // The range 0–100 is checked before StartTesting, so an invalid value throws
            // InvalidDataException even on an uninitialized instance.
            if ((calibMode.BacklightIntensity > 100 || calibMode.BacklightIntensity < 0))
            {
                err = "Calibration mode BacklightIntensity not within limits 0-100: " + calibMode.BacklightIntensity;
                trace.TraceError(err);
                throw new System.IO.InvalidDataException(err);

            }
            // StartTesting runs the initialization and release checks, stores the method name in
            // methodName and returns a request already addressed to the SosTest resource with this
            // message id.
            Nokia.Connectivity.Messaging.Messages.IsiMessage req = StartTesting((byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ, System.Reflection.MethodBase.GetCurrentMethod().Name);
            req += (byte)0x06;
            req += (byte)0x01;
            // AddShort writes high byte first, so id 8 becomes 00 08, and the size 8 that follows
            // becomes 00 08 too.
            AddShort(req, (short)SuSBId.SU_DISPLAY_CALIB_MODE);
            AddShort(req, (short)8);
            req += (byte)(int)calibMode.TestPhase;
            req += (byte)(calibMode.TestOngoing ? 1 : 0);
            req += (byte)calibMode.BacklightIntensity;
            req += (byte)0x00;

            // HandleMsg sends with myTimeSpan, maps any send failure to TimeoutException and
            // common replies to the authentication or not-supported exceptions, and otherwise
            // returns the reply.
            Nokia.Connectivity.Messaging.Messages.IsiMessage response = HandleMsg(req);

            var displayWbData = new DisplayWbData();
            displayWbData.testStatus = (Int32)response.IsiData[0];
            // Byte 1 is the sub-block count; only a status of 0 with at least one sub-block is
            // parsed.
            int loop = (Byte)response.IsiData[1];
            if (displayWbData.testStatus == 0x00 && loop > 0)
            {
                // ReadInt16 reads bytes 2–3 high byte first; any other sub-block id throws
                // ChiDeviceAuthenticationException with the id in its message.
                int sbId = ReadInt16(response.IsiData, 2);
                if (sbId != (Int16)SuSBId.SU_DISPLAY_CALIB_WB)
                {
                    var errorMsg = String.Format("{0} wrong Sb received: {1}",
                        methodName, sbId);
                    trace.TraceError(errorMsg);
                    throw new ChiDeviceAuthenticationException(methodName + " wrong Sb received:" + sbId);
                }
                // ReadInt32 reads four bytes high byte first as a signed value, then divides by
                // 65536: X from bytes 6–9, Y 10–13, Z 14–17, with bytes 4–5 skipped. The bytes 00
                // 00 50 00 give 20480 / 65536 = 0.3125.
                displayWbData.wbBase.X = ReadInt32(response.IsiData, 6) / 65536.0f;
                displayWbData.wbBase.Y = ReadInt32(response.IsiData, 10) / 65536.0f;
                displayWbData.wbBase.Z = ReadInt32(response.IsiData, 14) / 65536.0f;
            }
            else if (displayWbData.testStatus == 0x00 && loop == 0) {
                // This message is only traced, not thrown. A non-zero status returns with wbBase
                // untouched and the status unchanged.
                var errorMsg = String.Format("{0} No Sb received.",methodName);
                trace.TraceError(errorMsg);
                displayWbData.testStatus = 0x40; // status pass, but no data received. 
            }
            return displayWbData;
		}

		/// <summary>
		/// Writes three white-point values with first payload bytes 0x02 and 0x01 and a sub-block
		/// SU_DISPLAY_CALIB_WRITE_WB of length 16 (2 id, 2 length, three 4-byte values). Returns
		/// the status byte of HandleMsg's reply.
		/// </summary>
		public int WriteDisplayWbCalibrationData(XyzPoints wbData)
		{
            Nokia.Connectivity.Messaging.Messages.IsiMessage req = StartTesting((byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ, System.Reflection.MethodBase.GetCurrentMethod().Name);
            req += (byte)0x02;
            req += (byte)0x01;
            AddShort(req, (short)SuSBId.SU_DISPLAY_CALIB_WRITE_WB);
            AddShort(req, (short)16);
            // Values are scaled by 65536 and truncated, without the three-decimal rounding that
            // DisplayWriteCalibrationData applies: 0.3127 becomes 20493.1072 and is sent as 20493.
            AddUInt(req, (uint)(wbData.X * 65536d));
            AddUInt(req, (uint)(wbData.Y * 65536d));
            AddUInt(req, (uint)(wbData.Z * 65536d));

            // The frame is logged here and again by HandleMsg before it is sent.
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(req, true));
            return HandleMsg(req).IsiData[0];
		}

		/// <summary>
		/// Sends first payload bytes 0x02 and 0x00, the same operation byte as
		/// WriteDisplayWbCalibrationData but with no data after it, and returns the status byte.
		/// </summary>
		public int SetDisplayWhitePointDefault()
		{
            Nokia.Connectivity.Messaging.Messages.IsiMessage req = StartTesting((byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ, System.Reflection.MethodBase.GetCurrentMethod().Name);
            req += (byte)0x02;
            req += (byte)0x00;
            return HandleMsg(req).IsiData[0];
		}

		/// <summary>
		/// Sends first payload bytes 0x07 and 0x00 and returns the status byte from HandleMsg's
		/// reply.
		/// </summary>
		public int DisplayWhitePointCalDelete()
		{
            Nokia.Connectivity.Messaging.Messages.IsiMessage req = StartTesting((byte)SuMsgId.SU_DISPLAY_COLOR_CALIBRATION_REQ, System.Reflection.MethodBase.GetCurrentMethod().Name);
            req += (byte)0x07;
            req += (byte)0x00;
            return HandleMsg(req).IsiData[0];
		}
        #endregion

        #region 8. Proximity sensor

        /// <summary>
        /// Sends SU_PROXIMITY_TEST_REQ with operation byte 0x00 and returns the status byte;
        /// ProxyEventsRead and ProxyTestStop use 0x01 and 0x02.
        /// </summary>
        public int ProxyTestStart()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_PROXIMITY_TEST_REQ;
            request += (byte)0x00;
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }

        /// <summary>
        /// Sends SU_PROXIMITY_TEST_REQ with operation byte 0x01 and collects the sampled states
        /// into a ProxyEvents.
        /// </summary>
        public ProxyEvents ProxyEventsRead()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_PROXIMITY_TEST_REQ;
            request += (byte)0x01;
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            // Reading the message.
            var index = 0;
            var proxyEventData = new ProxyEvents();
            proxyEventData.ResponseStatus = (Int32)(response.IsiData[index]);
            // ProxyState starts as an empty list, so it is never null, and it stays empty unless
            // the status is 0 and byte 1 reports exactly one sub-block.
            proxyEventData.ProxyState = new List<Int32>();
            trace.TraceVerbose("Response status: " + proxyEventData.ResponseStatus);
            Console.WriteLine("Response status: " + proxyEventData.ResponseStatus);

            ++index;
            trace.TraceVerbose("Sub blocks in response: " + response.IsiData[index]);

            // For a successful reply the sample count is byte 4 and the samples follow one byte
            // each: a count of 3 reads states from bytes 5, 6 and 7, with bytes 2–3 skipped.
            if (proxyEventData.ResponseStatus == 0x00 && response.IsiData[index] == 0x01)
            {
                ++index;    //skip sub block id

                // These two increments, with the one before, take index from 1 to 4.
                ++index;
                ++index;
                // Read samples count
                var readWrites = (Int32)(response.IsiData[index]);
                trace.TraceVerbose("Samples in response: " + readWrites);

                // Each sample is one unsigned byte; a count of 0 adds nothing and the list holds
                // at most 255 states.
                for (var i = 0; i < readWrites; i++)
                {
                    ++index;
                    proxyEventData.ProxyState.Add((Int32)(response.IsiData[index]));
                    trace.TraceVerbose("Event: " + (i + 1) + " State: " + response.IsiData[index]);
                }
            }

            return proxyEventData;
        }

        /// <summary>
        /// Sends SU_PROXIMITY_TEST_REQ with operation byte 0x02 and returns the status byte.
        /// </summary>
        public int ProxyTestStop()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_PROXIMITY_TEST_REQ;
            request += (byte)0x02;
            request += (byte)0x00; // Spare Byte
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }

            }

            var index = 0;
            Byte responseStatus = (Byte)response.IsiData[index];
            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return responseStatus;
        }
        #endregion


        #region 9. TOUCH FW UPDATE

        /// <summary>
        /// Reads one version sub-block starting at offset and leaves offset at the next sub-block.
        /// The first byte must be SU_TOUCH_TEST_SB_VERSION, the second is the sub-block length and
        /// the third the string length; txLen - 1 characters are copied from just after those three
        /// bytes.
        /// </summary>
        string GetFwVersion(Nokia.Connectivity.Messaging.Messages.IsiMessage responseData, ref int offset)
        {
            int subBlockId, subBlockLen, txLen;

            byte[] rmsg = responseData.IsiData;

            subBlockId = rmsg[offset++];

            if (subBlockId != (int)SuSBId.SU_TOUCH_TEST_SB_VERSION)
            {
                trace.TraceError("Not correct sub block received:" + subBlockId);
                throw new ChiDeviceException("Not correct sub block received:" + subBlockId);
            }

            // subBlockLen is the length byte minus the three bytes already consumed, so adding it
            // to offset afterwards lands on the next sub-block.
            subBlockLen = ((int)rmsg[offset++] - 3);

            txLen = rmsg[offset++];
            // txLen must be at least 1; the copied text is one character shorter than txLen, so
            // the last counted byte is not copied.
            char[] tmpString = new char[txLen - 1];
            for (int i = 0; i < (txLen - 1); i++)
            {
                // offset is not advanced inside the loop, so characters are read relative to the
                // byte after the string-length byte. Example: with the sub-block at byte 6, length
                // byte 10 and txLen 5, the text comes from bytes 9–12 and offset ends at 9 + 7 =
                // 16.
                tmpString[i] = (char)responseData.IsiData[offset + i];
            }

            // Get offset of next sub block
            offset = offset + subBlockLen;

            return new string(tmpString);
        }

        /// <summary>
        /// Sends SU_TOUCH_TEST_REQ with operation byte 0x03 and returns the current and available
        /// firmware versions. It parses the reply whatever the status, and throws
        /// ChiDeviceException when the sub-block count is 0 or the first sub-block is not
        /// SU_TOUCH_TEST_SB_DATA.
        /// </summary>
        public TouchFwData TouchFwInfoGet()
        {

            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);


            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_TOUCH_TEST_REQ;
            request += (byte)0x03;
            request += (byte)0x00;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));


            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            var fwData = new TouchFwData();
            int offset = 0;
            // The post-increments walk the header: status at byte 0, sub-block count at byte 1,
            // sub-block id at byte 2.
            fwData.testStatus = (int)(response.IsiData[offset++]);

            // Check sub block amount
            if ((int)(response.IsiData[offset++]) == 0x00)
            {
                // A zero count throws even when the status byte reports success.
                trace.TraceError("No data received:" + fwData.testStatus);
                throw new ChiDeviceException("No data received: " + fwData.testStatus);
            }

            if ((int)(response.IsiData[offset++]) != (int)(SuSBId.SU_TOUCH_TEST_SB_DATA))
            {
                trace.TraceError("Incorrect sub-block id received:" + fwData.testStatus);
                throw new ChiDeviceException("No data received: " + fwData.testStatus);
            }

            // Skips bytes 3–5 so the first version sub-block starts at byte 6. The two
            // GetFwVersion calls must stay in this order, because each moves offset on to the next
            // sub-block.
            offset += 3;
            fwData.currenVersion = GetFwVersion(response, ref offset);
            fwData.availableVersion = GetFwVersion(response, ref offset);

            trace.TraceInformation("Response status: " + fwData.testStatus);
            Console.WriteLine("Response status: " + fwData.testStatus);

            return fwData;
        }

        /// <summary>
        /// Sends SU_TOUCH_TEST_REQ with operation byte 0x04 and parses the reply exactly as
        /// TouchFwInfoGet does, returning both version strings. The reply is awaited with the same
        /// myTimeSpan as every other request.
        /// </summary>
        public TouchFwData TouchFwUpdate()
        {
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);


            Nokia.Connectivity.Messaging.Messages.IsiMessage request = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            request.Resource = RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            request.MessageId = (byte)SuMsgId.SU_TOUCH_TEST_REQ;
            request += (byte)0x04;
            request += (byte)0x00;
            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(request, true));

            Nokia.Connectivity.Messaging.Messages.IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                var errorMsg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ",
                    (System.Reflection.MethodBase.GetCurrentMethod().Name).Clone(), e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }

            trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check common service support message
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Common auth support request
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!",
                        System.Reflection.MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            var fwData = new TouchFwData();
            int offset = 0;
            // The same header walk as TouchFwInfoGet: status at byte 0, count at byte 1, sub-block
            // id at byte 2.
            fwData.testStatus = (int)(response.IsiData[offset++]);

            // Check sub block amount
            if ((int)(response.IsiData[offset++]) == 0x00)
            {
                trace.TraceError("No data received:" + fwData.testStatus);
                throw new ChiDeviceException("No data received: " + fwData.testStatus);
            }

            if ((int)(response.IsiData[offset++]) != (int)(SuSBId.SU_TOUCH_TEST_SB_DATA))
            {
                trace.TraceError("Incorrect sub-block id received:" + fwData.testStatus);
                throw new ChiDeviceException("No data received: " + fwData.testStatus);
            }

            // Bytes 3–5 are skipped, and the current version sub-block starts at byte 6.
            offset += 3;
            fwData.currenVersion = GetFwVersion(response, ref offset);
            fwData.availableVersion = GetFwVersion(response, ref offset);

            trace.TraceInformation("Response status: " + fwData.testStatus);
            Console.WriteLine("Response status: " + fwData.testStatus);

            return fwData;
        }
        #endregion
    }
}
