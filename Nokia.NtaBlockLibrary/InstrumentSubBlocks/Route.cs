using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;


namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    [TypeConverter(typeof(PropertySorter))]
    public class Route : InstrumentExtension
    {
        #region Variable Declaration

        private string name;
        #endregion

        public Route()
        {

        }

        public Route(string name)
        {
            Name = name;
        }

        #region Properties        

        [PropertyOrder(0)]
        public override InstrumentExtensionType InstrumentExtentionType
        {
            get { return InstrumentExtensionType.Route; }
        }

        /// <summary>
        /// The setter accepts a name of any length, including null; the 16-character limit is
        /// advisory only.
        /// </summary>
        [PropertyOrder(1)]
        [Editor(typeof(RouteNameEditor), typeof(UITypeEditor))]
        [Description("RouteName should be 16 characters,If it exceeds 16 char it might be affected in online mode \n\r Red mark indicates that RouteName exceded 16 chars.")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        #endregion
    }
}
