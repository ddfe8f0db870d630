/*
 * Checks the test-mode display, keypad, touch and light jobs. Each test queues SoS replies, runs
 * commands, and checks the parsed results and the request bytes returned by Sent. The display test
 * answers the UserInteractionEvent questions through the event pipe. The light test cancels
 * LightTestActivity with a token to check that the lights end up off.
 */
using System;
using System.Linq;
using System.Threading;
using Nokia.Antares;
using Nokia.Antares.Wp8.DisplayTest;
using Nokia.Antares.Wp8.Exception;
using Nokia.Antares.Wp8.KeypadTest;
using Nokia.Antares.Wp8.LightTest;
using Nokia.Antares.Wp8.TouchTest;
using DisplayPattern = Nokia.Chi.Product.UserInterface.DisplayPattern;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class UserInterfaceTests : Wp8TestModeTests
    {
        [Fact]
        public void DisplayPatternsAreShownOneByOneAndTheUserJudgesEach()
        {
            this.Sos(3, 0);
            this.Execute(new DisplayPatternCrosstalkPatternCommand(1));
            // The request holds message id 2, the value 1 given to the command, and the pattern.
            Assert.Equal(new byte[] { 2, 1, (byte)DisplayPattern.CrosstalkPattern }, this.Sent(-1));
            this.Sos(0x5B, 0, 4, 4);
            this.Execute(new StopAnyDisplayPatternTestCommand());
            Assert.Equal(new byte[] { 0x5A, 0, 0 }, this.Sent(-1));

            // This subscriber plays the user: it fails the AllRed pattern and passes every other
            // pattern.
            this.Context.GetEventPipe().Subscribe(e =>
            {
                var question = e as UserInteractionEvent;
                if (question != null)
                {
                    question.Succeeded = question.CurrentPatternName != DisplayPattern.AllRed.ToString();
                }
            });
            // Nine patterns get one reply each; the reply to the closing stop request is queued
            // after them.
            var patterns = new[] { DisplayPattern.AllOff, DisplayPattern.AllOn, DisplayPattern.AllRed, DisplayPattern.AllGreen, DisplayPattern.AllBlue, DisplayPattern.ChessPattern, DisplayPattern.ContrastPattern, DisplayPattern.CrosstalkPattern, DisplayPattern.InvertedContrastPattern };
            foreach (var pattern in patterns)
            {
                this.Sos(3, 0);
            }

            this.Sos(0x5B, 0, 4, 4);
            // The result is false because AllRed was judged failed.
            Assert.False(this.Execute(new RunAllDisplayPatternActivity()).Result);
            // Requests 0 and 1 come from the crosstalk and stop commands above, so the patterns
            // are in requests 2 to 10. The third byte of each request is its pattern, in array
            // order.
            Assert.Equal(patterns.Select(p => (byte)p), Enumerable.Range(2, 9).Select(i => this.Sent(i)[2]));
            Assert.Equal(9, this.EventsOf<UserInteractionEvent>().Count);
            // The activity ends with a stop request, id 0x5A.
            Assert.Equal(0x5A, this.Sent(-1)[0]);
        }

        [Fact]
        public void KeypadTestGivesTheKeysAndTheirStates()
        {
            this.Sos(1, 0);
            this.Execute(new StartKeypadTestCommand());
            Assert.Equal(new byte[] { 0, 0x0F, 0 }, this.Sent(-1));
            // Status 0 comes first. After three more bytes come the count 2 and two records, each
            // a key code word and a state byte: 0x43 with state 1, and 0x99 with state 2.
            this.Sos(1, Bytes(0, 1, 0, 0, 0, 2, Word(0x43), 0, 1, Word(0x99), 0, 2));
            var keys = this.Execute(new ReadKeypadTestResultQuery()).Result;
            // 0x43 gives VolumeUp; 0x99 gives Undefiend.
            Assert.Equal(new[] { WindowsPhoneKeyCode.VolumeUp, WindowsPhoneKeyCode.Undefiend }, keys.Select(k => k.KeyCode).ToArray());
            Assert.Equal(new[] { KeypadState.Pressed, KeypadState.Released }, keys.Select(k => k.KeypadState).ToArray());
            this.Sos(1, 0);
            this.Execute(new StopKeypadTestCommand());
            Assert.Equal(new byte[] { 0, 0x10, 0 }, this.Sent(-1));
            // A reply with message id 0xF0 instead of 1 makes the read throw.
            this.Sos(0xF0, 0x01, 0x00);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadKeypadTestResultQuery()));
        }

        [Fact]
        public void TouchTestGivesTheTouchesAndTheMaximumCoordinates()
        {
            this.Sos(10, 0);
            this.Execute(new StartTouchTestCommand());
            this.Sos(10, Bytes(0, 1, 0, 0, 0, 0, Word(480), Word(800)));
            var maximum = this.Execute(new ReadMaximumCoordinatesQuery()).Result;
            Assert.Equal(new[] { 480, 800 }, new[] { maximum.X, maximum.Y });
            // Two 8-byte touch records follow: 0, 8, the X and Y words, pressure and state. State
            // 0 gives Pressed and state 2 gives Released.
            this.Sos(10, Bytes(0, 2, 0, 8, Word(100), Word(200), 50, 0, 0, 8, Word(110), Word(210), 40, 2));
            var touches = this.Execute(new ReadTouchTestResultQuery()).Result;
            Assert.Equal(new[] { 100, 200, 50, 110, 210, 40 }, touches.SelectMany(t => new[] { t.X, t.Y, t.Pressure }));
            Assert.Equal(new[] { TouchState.Pressed, TouchState.Released }, touches.Select(t => t.TouchState).ToArray());
            this.Sos(10, 0);
            this.Execute(new StopTouchTestCommand());
            Assert.Equal(new byte[] { 9, 2, 0 }, this.Sent(-1));
            // Status 5 makes the read throw.
            this.Sos(10, 5, 0);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadTouchTestResultQuery()));
        }

        [Fact]
        public void LightsAreReadSwitchedOnAndOffAndTheTestLeavesThemOffWhenCancelled()
        {
            // Two channels follow: "Red" with id 1 and "Green" with id 3. Each name follows its
            // length byte and ends in a zero byte.
            var conf = Bytes(0, 2, 105, 0, 0, 12, Dword(1), 4, "Red", 0, 105, 0, 0, 14, Dword(3), 6, "Green", 0);
            this.Sos(103, conf);
            var channels = this.Execute(new ReadLightChannelsQuery()).Result;
            Assert.Equal(new[] { "Red", "Green" }, channels.Select(c => c.Name));
            this.Sos(101, 0);
            this.Execute(new SetChannelsOnCommand(channels));
            // Both channels are switched on by one request that ends with the Dword 5.
            Assert.Equal(Bytes(100, 2, 100, Dword(5)), this.Sent(-1));
            this.Sos(101, 0);
            this.Execute(new SetAllChannelsOffCommand());
            Assert.Equal(Bytes(100, 1, 0, 0xFF, 0xFF, 0xFF, 0xFF), this.Sent(-1));
            // Status 2 fails the channel read. LightTestActivity, which begins with the same read,
            // fails the same way.
            this.Sos(103, 2);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadLightChannelsQuery()));
            this.Sos(103, 2);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new LightTestActivity(2)));

            // These replies serve the channel read, switching on and switching off; the token
            // cancels the activity after 300 ms.
            this.Sos(103, conf);
            this.Sos(101, 0);
            this.Sos(101, 0);
            using (var cancel = new CancellationTokenSource(300))
            {
                this.Context.Execute(new LightTestActivity(2), cancel.Token);
            }

            // Even when cancelled, the last request switches all channels off, right after the one
            // that switched them on.
            Assert.Equal(Bytes(100, 2, 100, Dword(5)), this.Sent(-2));
            Assert.Equal(Bytes(100, 1, 0, 0xFF, 0xFF, 0xFF, 0xFF), this.Sent(-1));
        }
    }
}
