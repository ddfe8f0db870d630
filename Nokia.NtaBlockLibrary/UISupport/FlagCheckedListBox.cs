using System;
using System.Windows.Forms;

namespace Nokia.NtaBlockLibrary.UISupport
{
    /// <summary>
    /// Checked list box that shows each flag of a [Flags] enum value as a check box.
    /// </summary>
    public class FlagCheckedListBox : CheckedListBox
    {
        private Type enumType;

        public FlagCheckedListBox()
        {
            this.CheckOnClick = true;
        }

        /// <summary>
        /// Gets or sets the enum value; setting it lists the flags of its type and checks those it holds.
        /// </summary>
        public Enum EnumValue
        {
            get
            {
                ulong sum = 0;
                foreach (FlagItem item in this.CheckedItems)
                {
                    sum |= item.Value;
                }
                // EnumValue must be set before it is read; until then enumType is null and
                // Enum.ToObject throws.
                return (Enum)Enum.ToObject(this.enumType, sum);
            }
            set
            {
                this.enumType = value.GetType();
                ulong flags = Convert.ToUInt64(value);
                this.Items.Clear();
                foreach (Enum flag in Enum.GetValues(this.enumType))
                {
                    ulong bit = Convert.ToUInt64(flag);
                    // Only single-bit members get a box; zero members such as None and combined
                    // members are skipped. Example: 6 & 5 = 4, which is not 0, so 6 is skipped.
                    if (bit != 0 && (bit & (bit - 1)) == 0)
                    {
                        // A box is checked only when every bit of that member is set in the value.
                        this.Items.Add(new FlagItem(flag.ToString(), bit), (flags & bit) == bit);
                    }
                }
                // Height covers one row more than the number of items.
                this.Height = this.ItemHeight * (this.Items.Count + 1);
            }
        }

        private sealed class FlagItem
        {
            private readonly string name;

            public FlagItem(string name, ulong value)
            {
                this.name = name;
                this.Value = value;
            }

            public ulong Value { get; private set; }

            public override string ToString()
            {
                return this.name;
            }
        }
    }
}
