#pragma warning disable 1591

namespace FuseLib
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// This interface is for OPD Ui to notify product event
    /// </summary>
    [ComImport]
    [TypeIdentifier("81ea821e-750e-4c2e-854f-c5d2173b49c0", "FuseLib._IProductPresenceEvents_Event")]
    [ComEventInterface(typeof(_IProductPresenceEvents), typeof(_IProductPresenceEvents))]
    public interface _IProductPresenceEvents_Event
    {
        event _IProductPresenceEvents_OnProductPresenceChangedEventHandler OnProductPresenceChanged;
    }

    [TypeIdentifier("81ea821e-750e-4c2e-854f-c5d2173b49c0", "FuseLib._IProductPresenceEvents_OnProductPresenceChangedEventHandler")]
    public delegate void _IProductPresenceEvents_OnProductPresenceChangedEventHandler([MarshalAs(UnmanagedType.Interface)] DtlConnectionIdentifier pIDtlConnectionIdentifier, EnumDtlProductPresenceState eDtlProductPresenceState);
}
