#region using
using System;
using System.ComponentModel;
#endregion using

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// A class describing a config key table item.
    /// </summary>
    [Serializable()]
    public class ConfigKeyTableItem
    {
        #region Fields

        /// <summary>
        /// Config key
        /// </summary>
        private string configKey;

        /// <summary>
        /// Config value
        /// </summary>
        private string configValue;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets or sets the config key.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when value is null or empty.</exception>
        [Category("Config Key Table Item"), DisplayName("ConfigKey"), Description("The Config Key.")]
        public string ConfigKey
        {
            get
            {
                return this.configKey;
            }
            set
            {
                // Null and empty keys are refused here, so a key that was ever set is always
                // non-empty; the parameterless constructor leaves it null until set.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentOutOfRangeException("The Config Key can not be null or empty");
                }

                this.configKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the config value of the config key
        /// </summary>
        [Category("Config Key Table Item"), DisplayName("ConfigValue"), Description("The value of the config Key")]
        public string ConfigValue
        {
            get
            {
                return this.configValue;
            }
            set
            {
                this.configValue = value;
            }

        }

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="ConfigKeyTableItem" /> class
        /// </summary>
        public ConfigKeyTableItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ConfigKeyTableItem" /> class with the specified params
        /// </summary>
        public ConfigKeyTableItem(string configKey, string configValue)
            : this()
        {
            // Goes through the property rather than the field so the same null-or-empty check
            // applies; the value is not checked and may be null.
            this.ConfigKey = configKey;
            this.ConfigValue = configValue;
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Returns the key of the item (the ConfigKey)
        /// </summary>
        /// <returns>A string that represents the key of the item.</returns>
        public override string ToString()
        {
            // Returns null for an item made with the parameterless constructor whose key was never
            // set.
            return this.ConfigKey;
        }

        #endregion // Methods
    }
}
