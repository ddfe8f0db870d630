/*
 * A serializable string key and value pair that a property grid shows under one category. The key
 * must be non-empty, while the value may be any string including null. The item shows itself by
 * its key.
 */
using System;
using System.ComponentModel;

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Misc key value pair for task data.
    /// </summary>
    [Serializable]
    public class MiscValueItem
    {
        [Description("Key of the Misc data. GetValue and SetValue functions are applied here")]
        [DisplayName("Key")]
        [Category("Misc Key Value Item")]
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                // Null and empty keys are rejected here. Because the two-argument constructor
                // assigns through this setter, it throws for them too.
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentOutOfRangeException("The Misc Key can not be null or empty");
                }
                else
                {
                    key = value;
                }
            }
        }

        [Category("Misc Key Value Item")]
        [DisplayName("Value")]
        [Description("Value of the Misc data key. GetValue and SetValue functions are applied here")]
        public string Value
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }

        private string key;
        private string val;

        /// <summary>
        /// This leaves key null, so ToString returns null until Key is assigned.
        /// </summary>
        public MiscValueItem()
            : base()
        {
        }

        public MiscValueItem(string key, string value)
            : this()
        {
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// Returns the key, so lists and grids label each item by its key.
        /// </summary>
        public override string ToString()
        {
            return this.Key;
        }
    }
}
