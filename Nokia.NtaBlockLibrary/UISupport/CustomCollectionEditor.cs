/*
 * Adds clipboard copy and paste and drag-and-drop of items to the designer's collection editor.
 * CreateCollectionForm lets the base build the form, looks for the ListBox and PropertyGrid among
 * the top-level controls and inside any TableLayoutPanel, wires list events and installs a context
 * menu; the other handlers rely on the fields it sets. Copy and paste use the clipboard's
 * Serializable format, dragging uses text from SerializationHelper, and both insert through
 * addItem by reflection. A short timer started on mouse-down decides when a drag may begin.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Linq;

namespace Nokia.NtaBlockLibrary.UISupport
{
    public class CustomCollectionEditor : CollectionEditor
    {
        #region ContextMenu
        /// <summary>
        /// Rebuilds the context menu on each call, replacing the menu fields and their container.
        /// Cut is created hidden; Copy and Paste start disabled and contextMenuStrip1_Opening sets
        /// them whenever the menu opens.
        /// </summary>
        private void createContextMenuStrip()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomCollectionEditor));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(151, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Visible = false;
            this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
            this.cutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
        }


        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("Not implemented yet");
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // GetData returns null when no Serializable data is present; addItem then fails and
            // the catch below reports it, as it does a type mismatch.
            IDataObject dataObject = Clipboard.GetDataObject();

            try
            {
                addItem(dataObject.GetData(DataFormats.Serializable));
            }
            catch (Exception x)
            {
                string msg = "Error pasting object: " + x.Message;
                MessageBox.Show(msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Overwrites the clipboard with the grid's selected object; the menu only enables Copy
            // when one exists.
            Clipboard.SetData(DataFormats.Serializable, propertyGrid.SelectedObject);
        }

        /// <summary>
        /// Evaluated on every opening, so Paste follows the clipboard's current formats and Copy
        /// the current selection.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            IDataObject dataObject = Clipboard.GetDataObject();
            pasteToolStripMenuItem.Enabled = dataObject.GetDataPresent(DataFormats.Serializable);

            if (propertyGrid.SelectedObject != null)
            {
                copyToolStripMenuItem.Enabled = true;
            }
            else
                copyToolStripMenuItem.Enabled = false;
        }


        #endregion

        #region Events. To be managed by the extended collection type editors.
        
        /// <summary>
        /// Static: subscribers receive these events from every instance, with the editor itself as
        /// sender.
        /// </summary>
        public static event EventHandler<FormClosedEventArgs> MyFormClosed;

        public static event EventHandler<MouseEventArgs> MyMouseDown;
     
        #endregion 

        ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private System.ComponentModel.IContainer components;

        #region Member variables
        /// <summary>
        /// Assigned in CreateCollectionForm and used as the target of the reflection calls in
        /// removeItem and addItem.
        /// </summary>
        CollectionForm c_collectionForm;
        ListBox collectionListBox;
        PropertyGrid propertyGrid;
        /// <summary>
        /// Last index reported by SelectedIndexChanged; compared on mouse-down to decide whether to
        /// arm the timer.
        /// </summary>
        int selectedIndex;

        /// <summary>
        /// Static, so a single timer slot serves all instances; OnListBoxMouseDown stops and
        /// unhooks the previous one before replacing it.
        /// </summary>
        static Timer timer;
        int timerTickCount;
        #endregion

        #region Constructor
        // This constructor is used when the add-in associates this editor to a specified CLR type.
        public CustomCollectionEditor(Type type)
            : base(type)
        {
            
        }
        #endregion

        #region Overrides
        // This method creates the composite editor to be displayed
        protected override CollectionForm CreateCollectionForm()
        {
            // The fields found below come from the control layout of the form the base creates.
            c_collectionForm = base.CreateCollectionForm();

            c_collectionForm.FormClosed += new FormClosedEventHandler(c_FormClosed);
            c_collectionForm.Load += new EventHandler(c_collectionForm_Load);

            createContextMenuStrip();
            // Each top-level control is tested itself, or, when it is a TableLayoutPanel, its
            // children are tested instead of the panel; controls nested deeper are not searched
            // here.
            foreach (Control control in c_collectionForm.Controls)
            {
                // .NET keeps the list box and the property grid in a TableLayoutPanel; Mono puts them on the form itself.
                foreach (Control control2 in control as TableLayoutPanel != null ? control.Controls.Cast<Control>() : new[] { control })
                {
                    if (control2 as ListBox != null)
                    {
                        collectionListBox = (ListBox)control2;
                        // Single selection lets SelectedIndex and SelectedItem identify the one
                        // item the menu and drag handlers use.
                        collectionListBox.SelectionMode = SelectionMode.One;
                        collectionListBox.MouseDown += new MouseEventHandler(OnListBoxMouseDown);
                        collectionListBox.MouseUp += new MouseEventHandler(collectionListBox_MouseUp);
                        collectionListBox.AllowDrop = true;
                        collectionListBox.DragEnter += new DragEventHandler(collectionListBox_DragEnter);
                        collectionListBox.DragDrop += new DragEventHandler(collectionListBox_DragDrop);
                        collectionListBox.SelectedIndexChanged += new EventHandler(collectionListBox_SelectedIndexChanged);
                        collectionListBox.ContextMenuStrip = contextMenuStrip1;
                    }
                    // Found by type, so the grid's position among its siblings does not matter; if
                    // several match, the last one seen is kept.
                    if (control2 as PropertyGrid != null)
                    {
                        propertyGrid = control2 as PropertyGrid;
                    }
                }
            }
            // make the description area visible
            ShowDescription(c_collectionForm);

            //Resize standard collecftion editor
            c_collectionForm.Size = new Size(860, 300);
            return c_collectionForm;
        }
        #endregion

        #region Event handlers

        void c_collectionForm_Load(object sender, EventArgs e)
        {
            // Sets the grid's label column to 120 pixels whenever the form loads.
            CustomCollectionEditor.MoveSplitterTo(propertyGrid, 120);
        }

        // Moves the splitter of the property grid to the given position, using reflection.
        static void MoveSplitterTo(PropertyGrid grid, int x)
        {
            FieldInfo info = typeof(PropertyGrid).GetField("gridView", 
                BindingFlags.Instance | BindingFlags.NonPublic);
            if (info == null)
                return;     // Mono's PropertyGrid has no gridView to move.
            MethodInfo s = info.FieldType.GetMethod("MoveSplitterTo",
                BindingFlags.Instance | BindingFlags.NonPublic);
            // Invokes the grid view's non-public MoveSplitterTo with x as its only argument.
            s.Invoke(info.GetValue(grid), new object[] { x });
        }
        
        

        // Event raised when the selected item of the list box changes.
        void collectionListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedIndex = collectionListBox.SelectedIndex;
        }

        void c_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The check skips the call when nobody has subscribed.
            if (MyFormClosed != null)
                MyFormClosed.Invoke(this, e);
        }

        // Makes description area visible!
        private static void ShowDescription(Control control)
        {
            PropertyGrid grid = control as PropertyGrid;

            if (grid != null)
                grid.HelpVisible = true;

            // Recurses through every descendant, so grids at any depth get HelpVisible, unlike the
            // shallower search in CreateCollectionForm.
            foreach (Control child in control.Controls)
            {
                ShowDescription(child);
            }
        }

        //After a short delay, mouse moves on the list box start dragging.
        void timer_Tick(object sender, EventArgs e)
        {
            // Unhooking and stopping make each arming fire only once; a MouseUp within the 150 ms
            // stops the timer, so this handler and any drag never happen.
            timer.Tick -= timer_Tick;

            timerTickCount++;

            timer.Stop();

            collectionListBox.MouseMove += new MouseEventHandler(collectionListBox_MouseMove);
        }

        //Event handler for dragenter event and listbox.
        void collectionListBox_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered for every entering drag, whatever effects the source allows, so
            // dropping onto the same list adds a second item.
            e.Effect = DragDropEffects.Copy;
        }

        // Event handler for drag drop event in the listbox.
        // Called when object is dropped to listbox
        void collectionListBox_DragDrop(object sender, DragEventArgs e)
        {
            // Non-text drops give null and only lead to the repaint at the end.
            string itemData = (string)e.Data.GetData(DataFormats.StringFormat);

            if (itemData != null)
            {
                // Converts the dragged text back into an instance of the editor's item type.
                object droppedData = SerializationHelper.SerializeFromString(itemData, CollectionItemType);

                // For a Move, the list's selected item is removed before the dropped one is added.
                if (e.Effect == DragDropEffects.Move)
                {
                    ListBox listbox = (ListBox)sender;
                    object value = listbox.SelectedItem;
                    removeItem(value);
                }

                try
                {
                    addItem(droppedData);
                }
                catch (Exception x)
                {
                    MessageBox.Show("Error dropping data: " + x.Message);
                }
            }
            // Repaints after every drop, whether or not an item was added.
            c_collectionForm.Invalidate();
        }


        // Calls internal method of the collection form ("RemoveInternal").
        // Uses reflection to call the method.
        private void removeItem(object selectedItem)
        {
            // The item is the single argument passed to RemoveInternal.
            object[] parameters = new object[] { selectedItem };
            MethodInfo info = c_collectionForm.GetType().GetMethod(
                "RemoveInternal",
                BindingFlags.NonPublic | BindingFlags.Instance);
            info.Invoke(c_collectionForm, parameters);
        }

        //Calls internal method from the collection form ("AddItems").
        //Uses reflection to call the method.
        private void addItem(object droppedData)
        {
            // Requires the exact type: with CollectionItemType Foo, a dropped Foo is added while
            // an instance of a class derived from Foo throws ApplicationException, and null fails
            // on GetType; callers catch both and show the message.
            if (droppedData.GetType() == CollectionItemType)
            {
                MethodInfo info = c_collectionForm.GetType().GetMethod(
                    "AddItems",
                    BindingFlags.NonPublic | BindingFlags.Instance);
                // AddItems takes an array of items, so the item goes in an inner array, which is
                // in turn the one entry of Invoke's argument array.
                object[] dataArr = new object[] { droppedData };
                object[] parameters = new object[] { dataArr };
                info.Invoke(c_collectionForm, parameters);
            }
            else throw new ApplicationException("Data is not of the right type");
        }

        // Event handler for the MouseMove. Called when item is dragged
        void collectionListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Removed first, so one arming starts at most one drag.
            collectionListBox.MouseMove -= collectionListBox_MouseMove;

            // With nothing selected in the grid there is nothing to drag.
            string itemData = propertyGrid.SelectedObject == null ? null : SerializationHelper.SerializeToString(propertyGrid.SelectedObject);

            if (itemData != null)
            {
                // Only a held left button starts the drag; DoDragDrop returns once the drag ends.
                if (e.Button == MouseButtons.Left)
                {
                    collectionListBox.DoDragDrop(itemData, DragDropEffects.All);
                }
            }
        }

        //Event handler for mousedown event
        private void OnListBoxMouseDown(object sender, MouseEventArgs e)
        {
            // Raised for every button, before this editor's own handling.
            if (MyMouseDown != null)
                MyMouseDown.Invoke(this, e);

            if (e.Button == MouseButtons.Right)
            {
                //Select the current item
                int selectedItem = collectionListBox.IndexFromPoint(e.Location);
                // IndexFromPoint returns a negative value when the pointer is over no item,
                // leaving the selection as it was.
                if (selectedItem >= 0)
                    collectionListBox.SelectedIndex = selectedItem;
                collectionListBox.Refresh();
            }

            // A right-click that selected an item has already updated selectedIndex through
            // SelectedIndexChanged, so this holds and the timer is armed. Example: recorded index
            // 3 and current index 3 arm a 150 ms timer; 3 and 1 arm nothing.
            if (collectionListBox.SelectedIndex == selectedIndex)
            {
                // A timer still running from an earlier press is stopped and its Tick handler
                // removed, so only the new timer can subscribe MouseMove.
                if (timer != null)
                {
                    timer.Stop();
                    timer.Tick -= timer_Tick;
                }
                timer = new Timer();
                timerTickCount = 0;
                timer.Interval = 150;
                timer.Start();

                timer.Tick += new EventHandler(timer_Tick);
            }

        }

        // Event handler for the mouse up event
        void collectionListBox_MouseUp(object sender, MouseEventArgs e)
        {
            // A release inside the 150 ms window stops the timer, so a plain click never enables
            // dragging.
            if (timer != null)
            {
                timer.Stop();
            }
        }

        #endregion
    }
}
