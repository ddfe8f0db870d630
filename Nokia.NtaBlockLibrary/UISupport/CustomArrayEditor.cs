using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Nokia.NtaBlockLibrary.UISupport
{
    /// <summary>
    /// Array editor whose dialog shows the description area of its property grid.
    /// </summary>
    public class CustomArrayEditor : ArrayEditor
    {
        // This constructor is used when the add-in associates this editor to a specified CLR type.
        public CustomArrayEditor(Type type)
            : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            // The base builds the form first, and the help area is switched on afterwards, before
            // the form is returned.
            CollectionForm form = base.CreateCollectionForm();
            ShowDescription(form);
            return form;
        }

        // Makes description area visible!
        private static void ShowDescription(Control control)
        {
            // Grids can sit inside nested containers, so the whole control tree is searched and
            // every grid found gets its help area.
            PropertyGrid grid = control as PropertyGrid;
            if (grid != null)
                grid.HelpVisible = true;

            foreach (Control child in control.Controls)
            {
                ShowDescription(child);
            }
        }
    }
}
