using System.Windows.Forms;

namespace Nokia.NtaBlockLibrary.UISupport
{
    /// <summary>
    /// Drop-down control that picks one of two settings for each of the eight GSM time slots
    /// (bit n of the value is time slot n; 0 = first setting, 1 = second setting).
    /// </summary>
    public class EnumPropertyEditor : UserControl
    {
        private const int TimeSlots = 8;
        private readonly ComboBox[] slots = new ComboBox[TimeSlots];

        public EnumPropertyEditor()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = 2;
            table.Dock = DockStyle.Fill;
            for (int i = 0; i < TimeSlots; i++)
            {
                Label label = new Label();
                label.Text = "TS" + i;
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
                this.slots[i] = new ComboBox();
                this.slots[i].DropDownStyle = ComboBoxStyle.DropDownList;
                table.Controls.Add(label, 0, i);
                table.Controls.Add(this.slots[i], 1, i);
            }
            this.Controls.Add(table);
            // Allows about 27 pixels per time-slot row, so eight slots give a 216-pixel drop-down.
            this.Height = TimeSlots * 27;
        }

        /// <summary>
        /// Sets the names of the two settings offered for each time slot.
        /// </summary>
        public void UpdateUI(string first, string second)
        {
            foreach (ComboBox slot in this.slots)
            {
                // The index is kept because Items.Clear resets SelectedIndex to -1. A slot that
                // had no selection yet falls back to the first setting.
                int index = slot.SelectedIndex;
                slot.Items.Clear();
                slot.Items.Add(first);
                slot.Items.Add(second);
                slot.SelectedIndex = index < 0 ? 0 : index;
            }
        }

        /// <summary>
        /// Shows the given mask.
        /// </summary>
        public void SetCurrentValue(ushort value)
        {
            for (int i = 0; i < TimeSlots; i++)
            {
                // Only bits 0 to 7 are read. Example: 0x05 selects the second setting for TS0 and
                // TS2 and the first for the rest.
                this.slots[i].SelectedIndex = (value >> i) & 1;
            }
        }

        /// <summary>
        /// Returns the chosen mask.
        /// </summary>
        public ushort GetCurrentValue()
        {
            int value = 0;
            for (int i = 0; i < TimeSlots; i++)
            {
                // Only index 1 sets a bit, so an unselected slot (-1) counts as the first setting.
                if (this.slots[i].SelectedIndex == 1)
                {
                    value |= 1 << i;
                }
            }
            return (ushort)value;
        }
    }
}
