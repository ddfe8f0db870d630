/*
 * Opens a device session for one of several component types over the currently selected connection
 * and returns a disposable that closes it. Each public Create overload follows the same sequence.
 * It checks that the device is connected, ready and in the mode the component needs, locks the
 * shared SelectedConnection and opens one of its interface paths. It then creates and initializes
 * the component and returns a Disposable that releases the component, the connection and the
 * selected connection in that order. On any failure after the lock, whatever was opened is
 * released before the exception is rethrown, so each Lock is matched by a Release.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.Chi.Product.Haptics;
using Nokia.Chi.Product.UserInterface;
using Nokia.Chi.Product.Sensors;
using Nokia.Chi.Product.Sim;
using Nokia.Chi.Product.Selftest;
using Nokia.Chi.Product.Connections;
using Nokia.Chi.Product.Camera;
using Nokia.Chi.Product.Charging;
using Nokia.Chi.Product.DeviceControl;
using Nokia.Chi.Product.Cws;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Lucid.Integration.Murzim;
using Nokia.Murzim.Ncsd;
using Nokia.Murzim.Label.Label;
using Nokia.Chi.Product.Nta2;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Uefi.BootManager;
using Nokia.Murzim.Uefi.FlashApp;
using Nokia.Murzim.Uefi.PhoneInfoApp;

namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Creates and initializes instances of connectivity components.
    /// </summary>
    public sealed class Wp8ComponentsFactory
    {
        /// <summary>
        /// This instance is shared with the module that builds the factory; its Lock and Release
        /// calls bracket every session opened here, and the mode checks read its device and
        /// readiness flags.
        /// </summary>
        private readonly SelectedConnection selectedConnection;
        /// <summary>
        /// Maps each supported CHI interface to the factory that builds its implementation from a
        /// CHI connection. Create&lt;T&gt; looks T up here, so a new component type needs a new
        /// entry; a T that is not listed raises KeyNotFoundException inside the try block of
        /// Create&lt;T&gt;, which then releases and rethrows.
        /// </summary>
        private readonly Dictionary<Type, CreateChiComponentInstance> chiComponents =
            new Dictionary<Type, CreateChiComponentInstance>
            { 
                { typeof(IChiHaptics), ChiHaptics.CreateInstance },
                { typeof(IChiUserInterface), ChiUserInterface.CreateInstance },
                { typeof(IChiSensors), ChiSensors.CreateInstance },
                { typeof(IChiSim), ChiSim.CreateInstance },
                { typeof(IChiSelftest), ChiSelftest.CreateInstance },
                { typeof(IChiConnections), ChiConnections.CreateInstance },
                { typeof(IChiCamera), ChiCamera.CreateInstance },
                { typeof(IChiCharging), ChiCharging.CreateInstance },
                { typeof(IChiDeviceControl), ChiDeviceControl.CreateInstance }, 
                { typeof(IChiCws), ChiCws.CreateInstance }
            };

        /// <summary>
        /// Internal, so instances are created only inside this assembly; the module passes in the
        /// same SelectedConnection it registers as a dependency.
        /// </summary>
        internal Wp8ComponentsFactory(SelectedConnection selectedConnection)
        {
            this.selectedConnection = selectedConnection;
        }

        /// <summary>
        /// Creates and initializes the MurzimNcsd instance.
        /// </summary>
        /// <param name="instance">A MurzimNcsd instance.</param>
        /// <returns>A disposable item.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create(out IMurzimNcsd instance)
        {
            // Requires NORMAL-mode readiness. The check runs before the lock, so a failed check
            // leaves the selected connection untouched.
            CheckDeviceInNormalModeReady();

            // Locks the selected connection and opens DevicePath. If this fails, the helper has
            // already released the selected connection, so this method does not release it again.
            ILucidConnection connection = TryCreateConnection();                
            try
            {
                IMurzimNcsd ncsd = MurzimNcsd.CreateInstance(connection);
                ncsd.Initialize();
                instance = ncsd;

                // The caller must dispose the result to end the session; teardown runs in reverse
                // order of setup: component first, then the connection, then the selected
                // connection.
                return new Disposable(() =>
                {
                    ncsd.Release();                    
                    connection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                // Undoes what TryCreateConnection acquired when creating or initializing the
                // component fails; throw; keeps the original exception and stack trace.
                connection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// Creates and initializes the MurzimLabel instance.
        /// </summary>
        /// <param name="instance">A MurzimLabel instance.</param>
        /// <returns>Returns IDisposable that is used to free resources.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create(out IMurzimLabel instance)
        {
            // The label component needs TEST-mode readiness like the CHI components, but it opens
            // a different interface path.
            CheckDeviceInTestModeReady();

            // Uses LabelInterfacePath rather than DevicePath.
            ILucidConnection connection = TryCreateLabelConnection();              
            try
            {
                IMurzimLabel label = MurzimLabel.CreateInstance(connection);
                label.Initialize();
                instance = label;

                return new Disposable(() =>
                {
                    label.Release();
                    connection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                connection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// Creates and initializes the IMurzimBootManager instance.
        /// </summary>
        /// <param name="instance">IMurzimBootManager instance</param>
        /// <returns>Returns IDisposable that is used to free resources.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create(out IMurzimBootManager instance)
        {
            // The boot manager, flash app and phone info app overloads all require FLASH-mode
            // readiness and all open DevicePath.
            CheckDeviceInFlashModeReady();

            ILucidConnection connection = TryCreateConnection();               
            try
            {
                IMurzimBootManager bootManager = MurzimBootManager.CreateInstance(connection);
                bootManager.Initialize();
                instance = bootManager;

                return new Disposable(() =>
                {
                    bootManager.Release();
                    connection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                connection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// Creates and initializes the IMurzimFlashApp instance
        /// </summary>
        /// <param name="instance">IMurzimFlashApp instance</param>
        /// <returns>Returns IDisposable that is used to free resources.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create(out IMurzimFlashApp instance)
        {
            CheckDeviceInFlashModeReady();

            ILucidConnection connection = TryCreateConnection();              
            try
            {
                IMurzimFlashApp flashApp = MurzimFlashApp.CreateInstance(connection);
                flashApp.Initialize();
                instance = flashApp;

                return new Disposable(() =>
                {
                    flashApp.Release();
                    connection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                connection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// Creates and initializes the IMurzimPhoneInfoApp instance
        /// </summary>
        /// <param name="instance">IMurzimPhoneInfoApp instance</param>
        /// <returns>Returns IDisposable that is used to free resources.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create(out IMurzimPhoneInfoApp instance)
        {
            CheckDeviceInFlashModeReady();

            ILucidConnection connection = TryCreateConnection();              
            try
            {
                IMurzimPhoneInfoApp phoneInfoApp = MurzimPhoneInfoApp.CreateInstance(connection);
                phoneInfoApp.Initialize();
                instance = phoneInfoApp;

                return new Disposable(() =>
                {
                    phoneInfoApp.Release();
                    connection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                connection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// Creates and initializes CHI service components.
        /// </summary>
        /// <typeparam name="T">Interface of the CHI service component to be created.</typeparam>
        /// <param name="instance">CHI service component instance.</param>
        /// <returns>A disposable item.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create<T>(out T instance)
            where T : Nokia.Chi.IInitializable, Nokia.Chi.IReleasable
        {
            // Every CHI component in chiComponents requires TEST-mode readiness.
            CheckDeviceInTestModeReady();

            // Opens ChiInterfacePath as a ChiLucidConnection, which is the connection type the
            // chiComponents factories accept.
            ChiLucidConnection chiConnection = TryCreateChiConnection();
            try
            {
                // Example: for T = IChiCamera this calls ChiCamera.CreateInstance(chiConnection)
                // and casts the returned object back to IChiCamera; the where clause makes
                // Initialize and Release available on the result.
                T chiComponent = (T)chiComponents[typeof(T)].Invoke(chiConnection);
                chiComponent.Initialize();
                instance = chiComponent;

                return new Disposable(() =>
                {
                    chiComponent.Release();
                    chiConnection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                chiConnection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// Creates and initializes a CHI NTA 2.0 component.
        /// </summary>
        /// <param name="instance">NTA 2.0 instance implementing <see cref="IChiNta2"/> interface.</param>
        /// <param name="isiConverter">NTA 2.0 specific ISI converter.</param>
        /// <returns>A disposable item.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#", Justification = "This is the legitimate case to use out parameters")]
        public IDisposable Create(out IChiNta2 instance, IsiConverter isiConverter)
        {
            // NTA 2.0 is handled outside chiComponents because its Initialize takes the caller's
            // IsiConverter.
            CheckDeviceInTestModeReady();

            ChiLucidConnection chiConnection = TryCreateChiConnection();
            try
            {
                IChiNta2 nta2 = ChiNta2.CreateInstance(chiConnection);
                nta2.Initialize(isiConverter);
                instance = nta2;

                return new Disposable(() =>
                {
                    nta2.Release();
                    chiConnection.Release();
                    selectedConnection.Release();
                });
            }
            catch (System.Exception)
            {
                chiConnection.Release();
                selectedConnection.Release();
                throw;
            }
        }

        /// <summary>
        /// All three connection helpers have the same shape: take the lock, open one interface
        /// path, and release the lock if opening fails. They differ only in the path and the
        /// connection type.
        /// </summary>
        private ChiLucidConnection TryCreateChiConnection()
        {
            try
            {
                // Any exception from Lock, whatever its type, becomes a ConnectionBusyException
                // that does not keep the original as its inner exception. No Release is called
                // here because the lock was not taken.
                selectedConnection.Lock();
            }
            catch (System.Exception)
            {                
                throw new ConnectionBusyException("Connection is being used.");
            }

            ChiLucidConnection connection;
            try
            {
                try
                {
                    // An ArgumentNullException or Win32Exception from creating or initializing the
                    // connection is reported as ConnectionBusyException, with the original kept as
                    // the inner exception.
                    connection = ChiLucidConnection.CreateInstance(selectedConnection.ConnectedDevice.ChiInterfacePath);
                    connection.Initialize();
                }
                catch (ArgumentNullException ex)
                {
                    throw new ConnectionBusyException("Connection not released before usage", ex);
                }
                catch (Win32Exception ex)
                {
                    throw new ConnectionBusyException("Connection not released before usage", ex);
                }
            }
            catch (System.Exception)
            {
                // This outer handler also catches the wrapped exceptions above, so every failure
                // after a successful Lock releases the selected connection before the exception
                // propagates.
                selectedConnection.Release();
                throw;
            }

            return connection;
        }

        private ILucidConnection TryCreateLabelConnection()
        {
            try
            {
                selectedConnection.Lock();
            }
            catch (System.Exception)
            {                
                throw new ConnectionBusyException("Connection is being used.");
            }

            ILucidConnection connection;
            try
            {
                try
                {
                    // Device Control does not send the label commands, 
                    // therefore it must be opened without DC awareness.
                    connection = LucidConnection.CreateInstance(selectedConnection.ConnectedDevice.LabelInterfacePath, string.Empty, string.Empty);
                    connection.Initialize();
                }
                catch (ArgumentNullException ex)
                {
                    throw new ConnectionBusyException("Connection not released before usage", ex);
                }
                catch (Win32Exception ex)
                {
                    throw new ConnectionBusyException("Connection not released before usage", ex);
                }
            }
            catch (System.Exception)
            {
                selectedConnection.Release();
                throw;
            }

            return connection;
        }

        private ILucidConnection TryCreateConnection()
        {
            try
            {
                selectedConnection.Lock();
            }
            catch (System.Exception)
            {                
                throw new ConnectionBusyException("Connection is being used.");
            }

            ILucidConnection connection;
            try
            {
                try
                {
                    // Both extra arguments are empty strings, as they are for the label
                    // connection.
                    connection = LucidConnection.CreateInstance(selectedConnection.ConnectedDevice.DevicePath, string.Empty, string.Empty);
                    connection.Initialize();
                }
                catch (ArgumentNullException ex)
                {
                    throw new ConnectionBusyException("Connection not released before usage", ex);
                }
                catch (Win32Exception ex)
                {
                    throw new ConnectionBusyException("Connection not released before usage", ex);
                }
            }
            catch (System.Exception)
            {
                selectedConnection.Release();
                throw;
            }

            return connection;
        }

        /// <summary>
        /// Checks run from the outermost object inward, so each later check can dereference what
        /// the earlier ones proved non-null; the first condition that fails decides the exception.
        /// </summary>
        private void CheckIsDeviceConnected()
        {
            if (selectedConnection == null)
            {
                throw new SelectedConnectionException("Connection not selected. Selected connection is NULL.");
            }

            if (selectedConnection.ConnectedDevice == null)
            {
                throw new SelectedConnectionException("Connection not selected. Connected device is NULL.");
            }

            if (!selectedConnection.ConnectedDevice.IsDeviceConnected)
            {
                throw new SelectedConnectionException("Device is not connected.");
            }

			// A device that is not ready gets its own exception type, distinct from the
			// SelectedConnectionException used for the three cases above.
			if (!selectedConnection.ConnectedDevice.DeviceReady)
			{
				throw new DeviceNotReadyException();
			}
        }

        /// <summary>
        /// Each mode check first runs CheckIsDeviceConnected and then tests one readiness flag on
        /// the selected connection.
        /// </summary>
        private void CheckDeviceInTestModeReady()
        {
            CheckIsDeviceConnected();
            if (!selectedConnection.ChiTestIsReady)
            {
                // The message gives the device's current mode in upper case using the invariant
                // culture, so the text does not change with the user's locale; a mode whose
                // ToString is Flash shows as FLASH.
                throw new AdaptationNotReadyException("Device is not in TEST mode. Current device mode: " + selectedConnection.ConnectedDevice.Mode.ToString().ToUpper(CultureInfo.InvariantCulture));
            }
        }

        private void CheckDeviceInNormalModeReady()
        {
            CheckIsDeviceConnected();

            if (!selectedConnection.MurzimNcsdIsReady)
            {
                throw new AdaptationNotReadyException("Device is not in NORMAL mode. Current device mode: " + selectedConnection.ConnectedDevice.Mode.ToString().ToUpper(CultureInfo.InvariantCulture));
            }
        }

        private void CheckDeviceInFlashModeReady()
        {
            CheckIsDeviceConnected();

            // Shared by the boot manager, flash app and phone info app overloads.
            if (!selectedConnection.MurzimUefiIsReady)
            {
                throw new AdaptationNotReadyException("Device is not in FLASH mode. Current device mode: " + selectedConnection.ConnectedDevice.Mode.ToString().ToUpper(CultureInfo.InvariantCulture));
            }
        }

        #region Nested type: CreateChiComponentInstance

        /// <summary>
        /// Signature of every chiComponents entry; Create&lt;T&gt; casts the object result to the
        /// requested interface.
        /// </summary>
        private delegate object CreateChiComponentInstance(IChiConnection connection);

        #endregion        
    }
}
