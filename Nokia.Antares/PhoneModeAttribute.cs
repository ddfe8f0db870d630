using System;

namespace Nokia.Antares
{
    /// <summary>
    /// Tells in which phone mode an action is meant to be executed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class PhoneModeAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneModeAttribute"/> class.
        /// </summary>
        /// <param name="someMode">The phone mode.</param>
        public PhoneModeAttribute(PhoneMode someMode)
        {
        }
    }
}
