/*
 * Shows warning messages in a borderless modal form whose text box scrolls from right to left, one
 * pixel per timer tick. Callers add or remove keyed messages and colors in two static
 * dictionaries, guarded by a shared lock. Execute builds the form, subscribes to the static
 * changeDisplayMessage event, shows the first entry and then blocks in ShowDialog. Each tick moves
 * the box left until its position equals the negated text width, then raises the event to load the
 * next entry and restarts at x 2000. When the only remaining message is removed, the box keeps
 * scrolling until its text is off screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Nokia.Marvin.Utilities.UI
{
    public partial class WarningDisplay : Form
    {

        /// <summary>
        /// Shared by every instance and paired with DisplayMessage by key. The display code matches
        /// a color to a message by position in Values, so both dictionaries must enumerate their
        /// keys in the same order.
        /// </summary>
        public static Dictionary<string, Color> DisplayColor = new Dictionary<string, Color>();
        public static Dictionary<string, string> DisplayMessage = new Dictionary<string, string>();
        /// <summary>
        /// Serializes add, remove and clear on the two dictionaries.
        /// </summary>
        private static object lockObject = new object();

        private int width;
        /// <summary>
        /// Current left edge of the text box in pixels. It starts at 0, so the first message begins
        /// at the left edge instead of at 2000.
        /// </summary>
        private int xPosition;
        private int count = 0;
        // these two variables have been added so as to displau message which have been already added before the thread starts.

        private int Totaldisplaycount = 0;
        /// <summary>
        /// Index into DisplayMessage.Values of the message now on screen.
        /// </summary>
        private int currentdisplay = 0;
        /// <summary>
        /// Holds the negated measured width of the current text, so the scroll ends when xPosition
        /// reaches this value.
        /// </summary>
        private int textwidth = 0;
        private static EventHandler changeDisplayMessageHandler;
        /// <summary>
        /// Set only when the last remaining key is removed. While it is non-null, the tick keeps
        /// scrolling the box with no messages present.
        /// </summary>
        public static string lastmessage;
        private Color lastColor;


        /// <summary>
        /// Importing User dll's for making cursor disabled.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        public static extern long HideCaret(IntPtr hwnd);

        /// <summary>
        /// Static event with hand-written accessors, so raising it reaches the handler of every
        /// instance that has run Execute.
        /// </summary>
        public static event EventHandler changeDisplayMessage
        {
            add
            {
                // Lock-free update: this reads the current delegate, builds the combined one and
                // swaps it in only if no other thread changed the field meanwhile, retrying
                // otherwise.
                EventHandler handler = changeDisplayMessageHandler;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref changeDisplayMessageHandler, value2, handler2);
                }
                while ((handler != handler2));
            }
            remove
            {
                EventHandler handler = changeDisplayMessageHandler;
                EventHandler handler2;
                do
                {
                    handler2 = handler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref changeDisplayMessageHandler, value2, handler2);
                }
                while ((handler != handler2));
            }
        }

        public WarningDisplay()
        {
           
        }

        /// <summary>
        /// InitializeComponent runs here rather than in the constructor, so the controls exist only
        /// after Execute is called. Execute returns only when the dialog closes.
        /// </summary>
        public void Execute()
        {
            InitializeComponent();
            changeDisplayMessage += new EventHandler(this.Form1_changeDisplayMessage);
            this.Activate(); 
            if (DisplayMessage.Count > 0)
            {
                richTextBox1.ForeColor = DisplayColor.Values.ToList()[0];
                this.richTextBox1.Text = DisplayMessage.Values.ToList()[0];
                this.TextSize(this.richTextBox1.Text.ToString());                
            }            
            this.ShowDialog();
        }


        protected override void WndProc(ref Message m)
        {
            // Key-down messages are dropped, so keystrokes never reach the form or its text box.
            if (m.Msg == 256) // WM_KEYDOWN
            {
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Duplicate keys are ignored, so the first text and color added for a key are kept.
        /// </summary>
        public void AddWarningMessage(string key, string value, Color color)
        {
            lock (lockObject)
            {
                if (!DisplayMessage.ContainsKey(key))
                {
                    DisplayMessage.Add(key, value);
                }
                if (!DisplayColor.ContainsKey(key))
                {
                    DisplayColor.Add(key, color);
                }
                // add if not exists

            }
        }

        public bool CheckIfGivenMessageExist(string key)
        {
            return DisplayMessage.ContainsKey(key);
        }

        public void RemoveWarningMessage(string key)
        {
            lock (lockObject)
            {
                // Saves the text of the last entry before removal, which lets the tick finish
                // scrolling it out. Removing a missing key changes nothing.
                if (DisplayMessage.Count == 1 && DisplayMessage.ContainsKey(key))
                {
                    lastmessage = DisplayMessage[key].ToString();
                    lastColor = DisplayColor[key];
                }
                DisplayMessage.Remove(key);
                DisplayColor.Remove(key);
            }

        }
        /// <summary>
        /// Does not set lastmessage, so after a clear the tick stops moving the box unless
        /// lastmessage was already set.
        /// </summary>
        public void ClearWarningMessage()
        {
            lock (lockObject)
            {
                DisplayMessage.Clear();
                DisplayColor.Clear();
            }

        }
        //Method to capture the length of the string
        private int TextSize(string text)
        {
            // Measures the text on a 1x1 bitmap using the box's font and rounds the width up. For
            // example, 412.3 becomes 413 and is stored as -413.
            using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
            {
                SizeF size = g.MeasureString(text.ToString(), richTextBox1.Font);
                textwidth = (int)Math.Ceiling(size.Width);
                textwidth = textwidth * -1;
            }
            return textwidth;

        }

        // This method will change the text sting in case it has multiple stings are supposed to display.
        private void Form1_changeDisplayMessage(object sender, EventArgs e)
        {
            this.Activate();
            // Advances to the next entry and wraps at the end. With three messages and
            // currentdisplay at 2, it becomes 3, fails the check and goes back to 0.
            currentdisplay = currentdisplay + 1;
            if (currentdisplay < DisplayMessage.Count)
            {
                richTextBox1.ForeColor = DisplayColor.Values.ToList()[currentdisplay];
                this.richTextBox1.Text = DisplayMessage.Values.ToList()[currentdisplay];
                this.TextSize(this.richTextBox1.Text.ToString());
            }
            else
            {
                currentdisplay = 0;
                richTextBox1.ForeColor = DisplayColor.Values.ToList()[0];
                this.richTextBox1.Text = DisplayMessage.Values.ToList()[0];
                this.TextSize(this.richTextBox1.Text.ToString());
            }
        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
            // Waits 100 ms, then brings the form back to the foreground.
            Thread.Sleep(100);
            this.Activate();
        }


        private void Form1_Load(object sender, EventArgs e)
        {
            marqueetimer.Start();

        }
        // Timer in keeping track of the mesages which wants to display on form.
        private void marqueetimer_Tick(object sender, EventArgs e)
        {
            if (DisplayMessage.Count > 0)
            {
                // Hides the text box caret on every tick, but only on Windows NT platforms.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    WarningDisplay.HideCaret(this.richTextBox1.Handle);
                // Exact equality ends the scroll: the box has moved left by its full text width,
                // so the next entry is loaded and placed at x 2000, y 40.
                if (textwidth == xPosition)
                {
                    changeDisplayMessageHandler.Invoke(sender, e);
                    richTextBox1.Location = new Point(2000, 40);
                    xPosition = 2000;
                }
                else
                {
                    // Moves one pixel per 5 ms tick. Going from 2000 to -413 takes 2413 ticks.
                    richTextBox1.Location = new Point(xPosition, 40);
                    // For making message slow decrease decrement value but that would increase time.
                    xPosition = xPosition - 1;
                    Console.WriteLine(xPosition);
                }
            }
            /* Implementing functionality where if all the messages are false the form should display last 
             * message for some duration.*/ 
            else
            {
                   if (DisplayMessage.Count == 0)
                {
                    if (lastmessage!= null)
                    {
                        // Once the last text has scrolled off, this clears lastmessage so later
                        // ticks leave the box alone.
                        if (textwidth == xPosition)
                        {
                            xPosition = 2000;
                            lastmessage=null;
                        }
                        else
                        {
                            richTextBox1.Location = new Point(xPosition, 40);
                            // For making message slow decrease decrement value but that would increase time.
                            xPosition = xPosition - 1;
                            Console.WriteLine(xPosition);
                        }

                    }
                }
            }
        }
    }
}
