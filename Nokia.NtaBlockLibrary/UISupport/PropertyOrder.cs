/*
 * Orders the properties a property grid shows by the number in each PropertyOrderAttribute.
 * PropertySorter pairs every property name with its number, using 0 when the attribute is absent.
 * It sorts the pairs through PropertyOrderPair.CompareTo and returns the descriptors in that name
 * order, with names breaking ties between equal numbers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace Nokia.NtaBlockLibrary.UISupport
{
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// With SubBlockType at 0 and Time at 1, SubBlockType comes first. A property without the
        /// attribute also gets 0, so it sorts by name among the order-0 properties.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedProperties = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }

            orderedProperties.Sort();
            ArrayList names = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                names.Add(pop.Name);
            }

            // Sort with a name array returns a new collection in that name order and leaves pdc as
            // it was.
            return pdc.Sort((string[])names.ToArray(typeof(string)));
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }
        public int Order
        {
            get { return _order; }
        }
    }

    public class PropertyOrderPair : IComparable
    {
        private int _order;
        private string _name;
        public string Name
        {
            get { return _name; }
        }
        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }
        /// <summary>
        /// Lower order sorts first; on a tie, string.Compare orders by name using the current
        /// culture. Passing an object that is not a PropertyOrderPair throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            int otherOrder = ((PropertyOrderPair)obj)._order;
            if (otherOrder == _order)
            {
                string otherName = ((PropertyOrderPair)obj)._name;
                return string.Compare(_name, otherName);
            }
            else if (otherOrder > _order)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }
}
