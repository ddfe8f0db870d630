/*
 * Exercises the property-grid support of the block classes: property order, dBm type converters,
 * drop-down and dialog editors, and painted length marks. GridService stands in for both the
 * grid's context and its editor service, so Edit runs a property's UITypeEditor synchronously. A
 * drop-down editor hands its control to the DropDown delegate, which reads and changes it before
 * EditValue returns. Dialog editors are accepted with OK as soon as they appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;
using Nokia.NtaBlockLibrary;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;
using Nokia.NtaBlockLibrary.UISupport;
using Xunit;

namespace Nokia.Tests.NtaBlocks
{
    // Runs under Xvfb (xvfb-run -a dotnet test): the editors open real Windows Forms controls and dialogs.
    public class EditorTests
    {
        /// <summary>
        /// What a PropertyGrid hands an editor: the edited property and the drop-down/dialog service.
        /// </summary>
        private sealed class GridService : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            /// <summary>
            /// Must be set before Edit on any drop-down editor, since DropDownControl invokes it
            /// directly.
            /// </summary>
            public Action<Control> DropDown;

            public GridService(object instance, string property)
            {
                this.Instance = instance;
                // Finds the property by name among the instance's descriptors; an unknown name
                // yields a null descriptor.
                this.PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
            }

            public object Instance { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public IContainer Container { get { return null; } }

            public object Edit(object value)
            {
                var editor = (UITypeEditor)this.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                return editor.EditValue(this, this, value);
            }

            /// <summary>
            /// Only the editor service is offered, and it is this object, so editors get the same
            /// instance as both context and provider.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            /// <summary>
            /// The delegate acts in place of the user; whatever state the control has when it
            /// returns is what the editor reads back.
            /// </summary>
            public void DropDownControl(Control control) { this.DropDown(control); }
            public void CloseDropDown() { }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }

            // Shows the dialog and presses OK once it is up.
            public DialogResult ShowDialog(Form dialog)
            {
                // Setting DialogResult in Shown closes the modal dialog right after it appears, so
                // ShowDialog returns OK without input.
                dialog.Shown += (sender, e) => dialog.DialogResult = DialogResult.OK;
                return dialog.ShowDialog();
            }
        }

        [Fact]
        public void GridListsPropertiesInOrderAndLevelsInDbm()
        {
            var dac = new GsmTXDacRequest();
            // Browsable properties come back in display order, and the first five must lead with
            // SubBlockType.
            var names = new PropertiesTab().GetProperties(null, dac, new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>().Select(p => p.Name);
            Assert.Equal(new[] { "SubBlockType", "RFBand", "Channel", "TSActivity", "Modulation" }, names.Take(5).ToArray());

            var point = new GsmRXPoint(GsmBand.GSM900, "62", -2560, 1300, RFSignalPath.MainPath);
            using (var grid = new PropertyGrid { SelectedObject = point })
            {
                // The selected item sits in the same category as Level, so its parent's items
                // reach the Level row.
                GridItem level = grid.SelectedGridItem.Parent.GridItems["Level"];
                TypeConverter converter = level.PropertyDescriptor.Converter;
                // The converter shows -2560 / 256 as "-10" and parses "-5.5 dBm" back to -5.5 ×
                // 256 = -1408; "130" is rejected with ArgumentOutOfRangeException.
                Assert.Equal("-10", converter.ConvertToString(level.Value));
                level.PropertyDescriptor.SetValue(point, converter.ConvertFromInvariantString("-5.5 dBm"));
                Assert.Equal(-1408, point.Level);
                Assert.Throws<ArgumentOutOfRangeException>(() => converter.ConvertFromInvariantString("130"));
            }

            var wlan = new WlanTXPowerRequest { Power = new short[] { 2560, -384 } };
            TypeConverter powers = TypeDescriptor.GetProperties(wlan)["Power"].Converter;
            // Each element is converted on its own, 2560 / 256 = 10 and -384 / 256 = -1.5, and the
            // results are joined with "; ".
            Assert.Equal("10; -1.5", powers.ConvertToInvariantString(wlan.Power));
        }

        [Fact]
        public void DropDownsEditFlagsTimeSlotsAndLteBands()
        {
            var dac = new GsmTXDacRequest { TSActivity = GsmTimeSlots.TS0 | GsmTimeSlots.TS2, Modulation = 0x01 };
            var flags = new GridService(dac, "TSActivity");
            flags.DropDown = control =>
            {
                var list = (CheckedListBox)control;
                Assert.Equal(new[] { "TS0", "TS2" }, list.CheckedItems.Cast<object>().Select(item => item.ToString()).ToArray());
                // Item indexes follow slot numbers: unchecking index 0 drops TS0 and checking
                // index 7 adds TS7, leaving TS2 | TS7.
                list.SetItemChecked(0, false);
                list.SetItemChecked(7, true);
            };
            Assert.Equal(GsmTimeSlots.TS2 | GsmTimeSlots.TS7, flags.Edit(dac.TSActivity));

            var modulation = new GridService(dac, "Modulation");
            modulation.DropDown = control =>
            {
                // One combo box per time slot: with Modulation 0x01, slot 0 (bit 0 set) shows 8PSK
                // and slot 1 shows GMSK.
                var slots = control.Controls[0].Controls.OfType<ComboBox>().ToArray();
                Assert.Equal(new[] { "8PSK", "GMSK" }, slots.Take(2).Select(slot => slot.Text).ToArray());
                // Index 1 in slot 3 sets bit 3, so the result is 0x01 | 0x08 = 0x09.
                slots[3].SelectedIndex = 1;
            };
            Assert.Equal((ushort)0x09, modulation.Edit(dac.Modulation));

            var tdd = new LtetddTXDbmRequest { RFBand = LteBand.Band38 };
            var bands = new GridService(tdd, "RFBand");
            bands.DropDown = control => ((ListBox)control).SelectedIndex = 0;
            // For a TDD request the band list starts at Band33, so index 0 returns it.
            Assert.Equal(LteBand.Band33, new LteBandEnumPropertyUiEditor().EditValue(bands, bands, tdd.RFBand));
        }

        [Fact]
        public void LengthMarksFillTheBoxBesideTheValue()
        {
            foreach (var mark in new[] { new GridService(new Route("RF1"), "Name"), new GridService(new ALSPoint { Size = 3 }, "Size") })
            {
                using (var bitmap = new Bitmap(40, 20))
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    var editor = (UITypeEditor)mark.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                    editor.PaintValue(new PaintValueEventArgs(mark, mark.PropertyDescriptor.GetValue(mark.Instance), graphics, new Rectangle(20, 5, 10, 10)));
                    // Outside the 10×10 box at (20,5) the new bitmap stays transparent, while
                    // (25,10) inside the box is painted opaque.
                    Assert.Equal(0, bitmap.GetPixel(0, 0).A);
                    Assert.Equal(255, bitmap.GetPixel(25, 10).A);
                }
            }
        }

        [Fact]
        public void CollectionAndArrayEditorsOpenTheirDialogs()
        {
            var sync = new GsmRXSyncRequest();
            sync.Points.Add(new GsmRXPoint(GsmBand.GSM900, "62", -2560, 1300, RFSignalPath.MainPath));
            var points = new GridService(sync, "Points");
            // After OK the collection editor returns the same list object and leaves the point's
            // Channel unchanged.
            Assert.Same(sync.Points, points.Edit(sync.Points));
            Assert.Equal("62", sync.Points.Single().Channel);

            var dac = new GsmTXDacRequest { TS_0_DAC = new ushort[] { 100, 200 } };
            var array = new GridService(dac, "TS_0_DAC");
            // The array editor returns an array equal to the original content.
            Assert.Equal(new ushort[] { 100, 200 }, (ushort[])array.Edit(dac.TS_0_DAC));
        }
    }
}
