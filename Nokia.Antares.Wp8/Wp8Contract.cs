namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Nokia Lumia 920 / 1020 contract attribute. Indicates the command/activity is
    /// supported by this module.     
    /// </summary>
    public class Wp8ContractAttribute : ContractAttribute
    {
        /// <summary>
        /// Initializes a new instance of the ContractAttribute class.
        /// </summary>
        public Wp8ContractAttribute()
            : base()
        {
        }
    }
}
