using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Drawing.Design;


namespace Nokia.NtaBlockLibrary.UISupport
{
    /// <summary>
    /// This class provides Enum property value selection support 
    /// that adds checkboxes to the Enum property value dropdown 
    /// list, supporting multiple selections.
    /// </summary>
    public class FlagEnumUIEditor : UITypeEditor
    {
        /// <summary>
        /// One list box per editor instance is reused for every edit; EnumValue is reset just
        /// before each drop-down.
        /// </summary>
        private FlagCheckedListBox flagEnumCB;

        public FlagEnumUIEditor()
        {
            flagEnumCB = new FlagCheckedListBox();
            flagEnumCB.BorderStyle = BorderStyle.None;
        }

        // Displays the UI for value selection.
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Return null if the editor is not being hosted.
            if (context == null || context.Instance == null || provider == null) return null;

            // Uses the IWindowsFormsEditorService to display a drop-down UI in 
            // the Properties window.
            IWindowsFormsEditorService edSvc =
            (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc != null)
            {
                // Display the value as a drop down list.
                Enum enumValue = (Enum)Convert.ChangeType(value, context.PropertyDescriptor.PropertyType);
                flagEnumCB.EnumValue = enumValue;

                // Blocks until the drop-down closes; the checked flags are then read back as the
                // new value.
                edSvc.DropDownControl(flagEnumCB);

                return flagEnumCB.EnumValue;
            }
            return null;
        }

        // Indicates whether the UITypeEditor provides a form-based (modal) 
        // dialog, drop down dialog, or no UI outside of the properties window.
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // This allows us to use the editor in the property grid.
            return UITypeEditorEditStyle.DropDown;
        }
    }


}
