/*
 * Reads the keypad test result from a user interface component and turns it into a read-only list
 * of key events, pairing each scan code with the state at the same index. Scan codes with no
 * matching enum member become Undefiend. Any exception raised while reading or converting is
 * wrapped in a DeviceTestResponseException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Nokia.Chi.Product.UserInterface;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;

namespace Nokia.Antares.Wp8.KeypadTest
{
    [PhoneMode(PhoneMode.Flashing)]
    [Wp8Contract]
    public sealed class ReadKeypadTestResultQuery : Query<ReadOnlyCollection<KeypadEvent>>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override ReadOnlyCollection<KeypadEvent> ExecuteCore()
        {
            using (Factory.Create(out IChiUserInterface componentUI))
            {
                try
                {
                    KeypadResult keypadTestResultRead = componentUI.KeypadResultRead();

                    List<KeypadEvent> events = new List<KeypadEvent>();
                    // A nonzero status or a null array yields an empty collection rather than an
                    // error. State must be at least as long as ScanCode; otherwise the
                    // IndexOutOfRangeException is wrapped by the catch below.
                    if (keypadTestResultRead.KeypadResultStatus == 0 && keypadTestResultRead.ScanCode != null && keypadTestResultRead.State != null)
                    {
                        for (int i = 0; i < keypadTestResultRead.ScanCode.Length; i++)
                        {
                            events.Add(new KeypadEvent()
                            { KeypadState = (KeypadState)keypadTestResultRead.State[i], KeyCode = ParseKeyCode(keypadTestResultRead.ScanCode[i]) });
                        }
                    }
                    return new ReadOnlyCollection<KeypadEvent>(events);
                }
                catch(System.Exception ex)
                {
                    throw new DeviceTestResponseException("Unexpected exception occur during KeypadTest result reading", ex);
                }
            }
        }

        private static WindowsPhoneKeyCode ParseKeyCode(int keyCode)
        {
            // Enum.IsDefined ensures that only declared key codes are cast; every other value maps
            // to Undefiend.
            if (Enum.IsDefined(typeof(WindowsPhoneKeyCode), keyCode))
            {
                return (WindowsPhoneKeyCode)keyCode;
            }

            return WindowsPhoneKeyCode.Undefiend;
        }
    }
}
