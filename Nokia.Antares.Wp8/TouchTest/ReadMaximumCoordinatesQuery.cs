/*
 * Reads the touch test configuration from a phone in service mode and returns its Xmax and Ymax as
 * a TouchCoordinates pair, using a user interface handle from the injected factory.
 */
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;

namespace Nokia.Antares.Wp8.TouchTest
{
    /// <summary>
    /// Reads maximum touch X and Y coordinates for connected phone
    /// </summary>
    [PhoneMode(PhoneMode.ServiceMode)]
    [Wp8Contract]
    public sealed class ReadMaximumCoordinatesQuery : Query<TouchCoordinates>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;

        /// <summary>
        /// Executes query
        /// </summary>
        protected override TouchCoordinates ExecuteCore()
        {
            Chi.Product.UserInterface.IChiUserInterface userInterface;

            using (Factory.Create(out userInterface))
            {
                var conf = userInterface.TouchTestConfigurationRead();
                // The object is built before the method returns, so the handle is disposed only
                // after both values have been copied.
                return new TouchCoordinates {X = conf.Xmax, Y = conf.Ymax};              
            }
        }
    }
}
