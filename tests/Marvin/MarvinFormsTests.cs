/*
 * Drives the Marvin forms and controls in-process. The tests fill controls and press buttons from
 * Shown handlers, so that modal dialogs close themselves, and then check the files, texts and data
 * objects that result. The profiler tests build a random temporary config folder or name a missing
 * one. The display-card and banner tests clear warning messages through a WarningDisplay in
 * finally blocks. The collection-editor test passes EditorHost as both the type-descriptor context
 * and the editor service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nokia.Marvin.Utilities;
using Nokia.Marvin.Utilities.UI;
using Xunit;

namespace Nokia.Tests.Marvin
{
    /// <summary>
    /// The Marvin forms, one at a time (run under Xvfb).
    /// </summary>
    [Collection("Marvin")]
    public class MarvinFormsTests
    {
        [Fact]
        public void ProfilerZipsTheTickedPartsOfTheConfigFolder()
        {
            // Each run uses a new random folder under the temp path, so runs don't share files.
            var config = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Each part gets an a.xml holding its own name, and creating the nested ProductApi
            // parts also creates ProductApi, where api.dll then goes.
            foreach (var part in new[] { "Drivers", "ProductApi/Ta_release", "ProductApi/EepCfgFiles", "TestPlan/Rx", "FlashFiles" })
            {
                Directory.CreateDirectory(Path.Combine(config, part));
                File.WriteAllText(Path.Combine(config, part, "a.xml"), part);
            }
            File.WriteAllText(Path.Combine(config, "ProductApi", "api.dll"), "api");
            File.WriteAllText(Path.Combine(config, "line1.ofl"), "offline");
            var profile = Path.Combine(config, "line1.OflPro");

            using (var form = new MarvinProfilerForm(config))
            {
                // ShowDialog blocks until the form closes, so all input runs from Shown, and the
                // test only returns if creating the profile closes the form.
                form.Shown += (s, e) =>
                {
                    ((CheckBox)form.Controls.Find("EepCfgFilescheckBox", true)[0]).Checked = true;
                    ((CheckBox)form.Controls.Find("chkBoxFlashFiles", true)[0]).Checked = false;
                    // What the Browse dialog sets.
                    typeof(MarvinProfilerForm).GetField("FilePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, profile);
                    var create = (Button)form.Controls.Find("CreatProfileBtn", true)[0];
                    // The button is enabled by hand because setting FilePath by reflection skips
                    // the Browse step.
                    create.Enabled = true;
                    create.PerformClick();
                };
                form.ShowDialog();
            }

            using (var zip = ZipFile.OpenRead(profile))
            {
                // The expected entries are the ticked Drivers, EepCfgFiles and TestPlan/Rx files
                // plus the top-level api.dll and line1.ofl. FlashFiles was unticked, Ta_release is
                // left out, and so is the profile that was written into the same folder. Ordinal
                // sorting makes the check independent of the order inside the zip.
                Assert.Equal(
                    new[] { "Drivers/a.xml", "ProductApi/EepCfgFiles/a.xml", "ProductApi/api.dll", "TestPlan/Rx/a.xml", "line1.ofl" },
                    zip.Entries.Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void ProfilerOffersNothingForAMissingConfigFolder()
        {
            // The form is never shown, so these states must come from the constructor alone.
            using (var form = new MarvinProfilerForm("/nonexistent/Marvin"))
            {
                Assert.False(form.Controls.Find("CreatProfileBtn", true)[0].Enabled);
                Assert.False(form.Controls.Find("optiongrpBox", true)[0].Enabled);
                Assert.Equal("/nonexistent/Marvin Directory not found", form.Controls.Find("lblUpdate", true)[0].Text);
            }
        }

        [Fact]
        public void DisplayCardKeepsKeyedMessagesAndRefusesDriverKeys()
        {
            var card = new DisplayCard();
            try
            {
                card.AddDisplayMessage("door", "Close the RF shield box", Color.Red);
                card.AddDisplayMessage("temp", "Shield box too warm", Color.Orange);
                Assert.True(card.CheckKeyExist("door"));

                card.RemoveDisplayMessage("door");
                // Removing the same key a second time raises no error.
                card.RemoveDisplayMessage("door");

                Assert.False(card.CheckKeyExist("door"));
                Assert.True(card.CheckKeyExist("temp"));
                Assert.Throws<InvalidOperationException>(() => card.AddDisplayMessage("usb driver", "x", Color.Red));
                Assert.Throws<InvalidOperationException>(() => card.RemoveDisplayMessage("MESCALIB"));
            }
            finally
            {
                // Clearing through a WarningDisplay keeps the card's messages from staying behind
                // for later tests.
                new WarningDisplay().ClearWarningMessage();
            }
        }

        [Fact]
        public void WarningBannerScrollsItsMessage()
        {
            var banner = new WarningDisplay();
            banner.AddWarningMessage("door", "Close the RF shield box", Color.Red);
            // A Forms timer ticks on the UI thread, so Close runs inside the loop of Execute 300
            // ms after the banner shows; without it Execute would not return.
            var closeTimer = new Timer { Interval = 300 };
            banner.Shown += (s, e) => closeTimer.Start();
            closeTimer.Tick += (s, e) => banner.Close();
            try
            {
                banner.Execute();
            }
            finally
            {
                closeTimer.Dispose();
                banner.ClearWarningMessage();
            }

            var text = banner.Controls.OfType<RichTextBox>().Single();
            Assert.Equal("Close the RF shield box", text.Text);
            // A negative X shows that the text box scrolled left while the banner was up.
            Assert.True(text.Location.X < 0);
        }

        [Fact]
        public void CollectionEditorAddsAnItem()
        {
            var items = new List<ConfigKeyTableItem> { new ConfigKeyTableItem("Port", "COM3") };
            var host = new EditorHost();

            // EditValue opens the collection form through host, whose ShowDialog presses Add and
            // OK, and returns the list with the added item.
            var edited = (List<ConfigKeyTableItem>)new CustomCollectionEditor(items.GetType()).EditValue(host, host, items);

            Assert.Equal(2, edited.Count);
            Assert.Equal("COM3", edited[0].ConfigValue);
            Assert.Equal(new Size(860, 300), host.FormSize);
        }

        [Fact]
        public void ErrorCompensationTableFieldsAreEditedInPlace()
        {
            var table = new ErrorCompensationTable { AdapterId = "A1", ModuleCode = "0512345" };
            var changes = 0;
            using (var control = new ErrorCompensationTablePropertiesControl())
            {
                // Once DataObject is set the control shows the table's values, and each later
                // property set writes back to the table and raises ValueChanged, so two sets count
                // two changes.
                control.DataObject = table;
                control.ValueChanged += delegate { changes++; };
                Assert.Equal("A1", control.AdapterId);

                control.AdapterId = "A2";
                control.ModuleCode = "0599999";
            }

            Assert.Equal("A2", table.AdapterId);
            Assert.Equal("0599999", table.ModuleCode);
            Assert.Equal(2, changes);
        }

        /// <summary>
        /// What a PropertyGrid gives a UITypeEditor: it shows the collection form, adds one item and presses OK.
        /// </summary>
        private sealed class EditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            /// <summary>
            /// Captured in the dialog's Shown handler, before any button is pressed.
            /// </summary>
            public Size FormSize { get; private set; }

            public IContainer Container { get { return null; } }

            public object Instance { get { return null; } }

            public PropertyDescriptor PropertyDescriptor { get { return null; } }

            public object GetService(Type serviceType)
            {
                // Only the editor service is offered, and it is this host, so the collection
                // editor calls back into ShowDialog below.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public bool OnComponentChanging()
            {
                return true;
            }

            public void OnComponentChanged()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                // The buttons are pressed from Shown, so the modal ShowDialog below returns once
                // OK closes the dialog.
                dialog.Shown += (s, e) =>
                {
                    this.FormSize = dialog.Size;
                    Click(dialog, "Add");
                    Click(dialog, "OK");
                };
                return dialog.ShowDialog();
            }

            public void DropDownControl(Control control)
            {
            }

            public void CloseDropDown()
            {
            }

            private static void Click(Control form, string text)
            {
                var all = new List<Control>();
                // Breadth-first walk, because Controls lists only direct children and the buttons
                // may be nested deeper.
                for (var pending = new Queue<Control>(new[] { form }); pending.Count > 0;)
                {
                    var control = pending.Dequeue();
                    all.Add(control);
                    foreach (Control child in control.Controls) pending.Enqueue(child);
                }
                // The ampersand that marks a mnemonic is stripped, so &Add matches Add; First
                // throws if no button has that text.
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
            }
        }
    }
}
