/*
 * Declares the COM event interface and delegate that tell subscribers when a product's presence
 * state changes on a DTL connection.
 */
#pragma warning disable 1591

namespace FuseLib
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// This interface is for OPD Ui to notify product event
    /// </summary>
    [ComEventInterface(typeof(_IProductPresenceEvents), typeof(_IProductPresenceEvents))]
    public interface _IProductPresenceEvents_Event
    {
        /// <summary>
        /// Handlers get the connection identifier and the new presence state.
        /// </summary>
        event _IProductPresenceEvents_OnProductPresenceChangedEventHandler OnProductPresenceChanged;
    }

    /// <summary>
    /// The identifier is marshaled as a COM interface pointer.
    /// </summary>
    public delegate void _IProductPresenceEvents_OnProductPresenceChangedEventHandler([MarshalAs(UnmanagedType.Interface)] DtlConnectionIdentifier pIDtlConnectionIdentifier, EnumDtlProductPresenceState eDtlProductPresenceState);
}
