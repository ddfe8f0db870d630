/*
 * Drop-down editor for ushort properties in a property grid. It opens an EnumPropertyEditor
 * control below the property, seeded with the current value, and returns what the control holds
 * when the drop-down closes. One control is created per editor instance and is reused for every
 * edit.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary.UISupport
{
    class EnumPropertyUiEditor : UITypeEditor
    {
        private EnumPropertyEditor enumPropertyEditor;

        public EnumPropertyUiEditor()
        {
            this.enumPropertyEditor = new EnumPropertyEditor();
            this.enumPropertyEditor.BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                // Labels are chosen by property name alone; any other name keeps whatever labels
                // the previous edit set, because the control is reused.
                if (context.PropertyDescriptor.Name == "Modulation")
                {
                    enumPropertyEditor.UpdateUI("GMSK", "8PSK");
                }
                if (context.PropertyDescriptor.Name == "BurstLength")
                {
                    enumPropertyEditor.UpdateUI("NORMAL", "ACCESS");
                }

                System.Windows.Forms.Design.IWindowsFormsEditorService editorService =
                    (System.Windows.Forms.Design.IWindowsFormsEditorService)
                    provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
                if (editorService != null)
                {
                    // Convert.ChangeType returns a boxed value of the property's type, and
                    // unboxing it to ushort works only when that type is ushort itself.
                    ushort currentValue = (ushort)Convert.ChangeType(value, context.PropertyDescriptor.PropertyType);
                    this.enumPropertyEditor.SetCurrentValue(currentValue);
                    editorService.DropDownControl(this.enumPropertyEditor);
                    return this.enumPropertyEditor.GetCurrentValue();
                }
            }
            // Reached when the context, its instance, the provider or the editor service is
            // missing.
            return null;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
