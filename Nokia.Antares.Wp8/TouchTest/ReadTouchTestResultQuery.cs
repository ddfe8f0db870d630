/*
 * Reads recorded touch events from a phone in service mode and converts them into a read-only list
 * of TouchEvent objects. The device call returns an array together with a status code, and only
 * two status outcomes produce a list. Every other outcome, and any exception, leaves the method as
 * a DeviceTestResponseException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Nokia.Antares.Query;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Exception;

namespace Nokia.Antares.Wp8.TouchTest
{
    /// <summary>
    /// Read touch test results from connected phone 
    /// </summary>
    [PhoneMode(PhoneMode.ServiceMode)]
    [Wp8Contract]
    public sealed class ReadTouchTestResultQuery : Query<ReadOnlyCollection<TouchEvent>>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;

        /// <summary>
        /// Executes query
        /// </summary>
        protected override ReadOnlyCollection<TouchEvent> ExecuteCore()
        {
            Chi.Product.UserInterface.IChiUserInterface userInterface;
            using (Factory.Create(out userInterface))
            {
                try
                {
                    int status;
                    var results =  userInterface.TouchTestResultRead(out status);
                    // TestSuccessful is accepted outright. ResultFiFoEmpty is accepted only when
                    // at least one result came back, so ResultFiFoEmpty with a null or empty array
                    // falls through to the throw.
                    if (status == (int) DeviceTestErrorReason.TestSuccessful || (status == (int)DeviceTestErrorReason.ResultFiFoEmpty && results != null && results.Length > 0))
                    {
                        var touchEvents = new List<TouchEvent>();
                        foreach (var result in results)
                        {
                            // TouchState is cast straight from the device value, so an
                            // unrecognised number becomes an unnamed enum value and not an error.
                            touchEvents.Add(new TouchEvent { Pressure = result.Pressure, TouchState = (TouchState)result.TouchState, X = result.Xcordinate, Y = result.Ycordinate});
                        }
                        return new ReadOnlyCollection<TouchEvent>(touchEvents);
                    }
                    
                    throw new DeviceTestResponseException((DeviceTestErrorReason)status);
                }
                catch (System.Exception exception)
                {
                    // This catch covers the whole try, so the status exception thrown above is
                    // also caught here. It is rethrown as this generic exception, with the
                    // original kept as InnerException.
                    throw new DeviceTestResponseException("Unexpected exception occur during TouchpadTest result reading", exception);
                }
            }
        }
    }
}
