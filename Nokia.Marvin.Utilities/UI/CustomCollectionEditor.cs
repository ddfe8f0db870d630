/*
 * Adds clipboard and drag-and-drop handling for items to the designer's collection editor.
 * CreateCollectionForm lets the base build the standard form, then finds its ListBox and
 * PropertyGrid, wires list events and attaches a context menu; the later handlers read the fields
 * it sets, so it has to run first. Copy, paste and duplicate pass the grid's selected object
 * through the clipboard's Serializable format, while dragging turns it into a string with
 * SerializationHelper. Both paths insert through addItem, which calls the form's non-public
 * AddItems by reflection. A timer armed on mouse-down gates when a drag may begin.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace Nokia.Marvin.Utilities.UI
{
    public class CustomCollectionEditor : CollectionEditor
    {
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem duplicateToolStripMenuItem;

        /// <summary>
        /// Set by CreateCollectionForm; removeItem and addItem invoke the form's non-public methods
        /// on this instance.
        /// </summary>
        private CollectionForm c_collectionForm;
        private ListBox collectionListBox;
        private PropertyGrid propertyGrid;
        /// <summary>
        /// Index last reported by SelectedIndexChanged; OnListBoxMouseDown compares it with the
        /// list's current index to decide whether to arm the drag timer.
        /// </summary>
        private int selectedIndex;

        #region CollectionForm events

        /// <summary>
        /// Static, so a subscriber receives these events from every instance of this editor; the
        /// sender passed is the editor, not the form or the list.
        /// </summary>
        public static event EventHandler<FormClosedEventArgs> MyFormClosed;
        public static event EventHandler<MouseEventArgs> MyMouseDown;

        #endregion

        /// <summary>
        /// Static, so one timer slot serves all instances; OnListBoxMouseDown replaces it on each
        /// arming and collectionListBox_MouseUp stops it.
        /// </summary>
        private static Timer timer;
        private int timerTickCount;

        /// <summary>
        /// Container that owns the context menu; it is replaced each time createContextMenuStrip
        /// runs.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Builds the list's context menu anew and replaces the menu fields; called once per
        /// CreateCollectionForm. Cut is created hidden, while Copy, Paste and Duplicate start
        /// disabled until contextMenuStrip1_Opening sets their state.
        /// </summary>
        private void createContextMenuStrip()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            // Menu icons are read from the resources embedded for this type.
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(CustomCollectionEditor));

            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.duplicateToolStripMenuItem});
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
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Enabled = false;
            this.duplicateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("duplicateToolStripMenuItem.Image")));
            this.duplicateToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.duplicateToolStripMenuItem.Text = "Duplicate";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
        }

        #region ContextMenuStrip events

        /// <summary>
        /// Puts the selected object on the clipboard, replacing what was there, then adds what the
        /// Serializable format gives back as a new item. A failure in addItem, including a type
        /// mismatch, is shown in a warning box instead of propagating.
        /// </summary>
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetData(DataFormats.Serializable, propertyGrid.SelectedObject);
            IDataObject iData = Clipboard.GetDataObject();

            try
            {
                addItem(iData.GetData(DataFormats.Serializable));
            }
            catch (Exception ex)
            {
                string str = "Error pasting object: " + ex.Message;
                MessageBox.Show(str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When the clipboard holds no Serializable data, GetData returns null, addItem fails
            // on it and the message box below reports the error.
            IDataObject iData = Clipboard.GetDataObject();

            try
            {
                addItem(iData.GetData(DataFormats.Serializable));
            }
            catch (Exception ex)
            {
                string str = "Error pasting object: " + ex.Message;
                MessageBox.Show(str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs a selected object; the menu keeps Copy disabled when there is none.
            Clipboard.SetData(DataFormats.Serializable, propertyGrid.SelectedObject);
        }

        /// <summary>
        /// Runs every time the menu opens, so the item states follow the current clipboard and
        /// selection rather than keeping their initial values.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject();

            pasteToolStripMenuItem.Enabled = iData.GetDataPresent(DataFormats.Serializable);
            if (propertyGrid.SelectedObject != null) copyToolStripMenuItem.Enabled = true;
            else copyToolStripMenuItem.Enabled = false;
            duplicateToolStripMenuItem.Enabled = propertyGrid.SelectedObject != null;
        }

        #endregion  //ContextMenuStrip events

        public CustomCollectionEditor(Type type)
            : base(type)
        {
        }

        protected override CollectionForm CreateCollectionForm()
        {
            // The fields found below depend on the control layout of the form the base creates.
            c_collectionForm = base.CreateCollectionForm();
            c_collectionForm.FormClosed += new FormClosedEventHandler(c_FormClosed);
            c_collectionForm.Load += new EventHandler(c_collectionForm_Load);
            createContextMenuStrip();

            // Only top-level controls are scanned, plus the children of any TableLayoutPanel among
            // them; a ListBox deeper in the tree is not found.
            foreach (Control ctrl in c_collectionForm.Controls)
            {
                if (ctrl is TableLayoutPanel)
                {
                    foreach (Control ctrl2 in ctrl.Controls)
                    {
                        if (ctrl2 is System.Windows.Forms.ListBox)
                        {
                            collectionListBox = (System.Windows.Forms.ListBox)ctrl2;

                            // Single selection means SelectedIndex and SelectedItem name the one
                            // item the menu and drag handlers act on.
                            collectionListBox.SelectionMode = SelectionMode.One;

                            collectionListBox.MouseDown += new MouseEventHandler(OnListBoxMouseDown);
                            collectionListBox.MouseUp += new MouseEventHandler(collectionListBox_MouseUp);
                            collectionListBox.AllowDrop = true;
                            collectionListBox.DragEnter += new DragEventHandler(collectionListBox_DragEnter);
                            collectionListBox.DragDrop += new DragEventHandler(collectionListBox_DragDrop);
                            collectionListBox.SelectedIndexChanged += new EventHandler(collectionListBox_SelectedIndexChanged);

                            //Insert Context menu for CollectionEditors ListBox
                            collectionListBox.ContextMenuStrip = contextMenuStrip1;
                        }
                    }
                }
                // The grid is taken as the sixth child of any top-level control with more than
                // five children; the count check keeps the index in range, and if no control
                // qualifies propertyGrid stays null.
                if (ctrl.Controls.Count > 5 && ctrl.Controls[5] is PropertyGrid)
                {
                    propertyGrid = ctrl.Controls[5] as PropertyGrid;
                }
            }

            // Walks the whole control tree, unlike the scan above, so every PropertyGrid at any
            // depth shows its description area.
            ShowDescription(c_collectionForm);
            c_collectionForm.Size = new Size(860, 300);

            return c_collectionForm;
        }


        #region Property grid splitter
        void c_collectionForm_Load(object sender, EventArgs e)
        {
            // Sets the grid's label column to 120 pixels each time the form loads.
            MoveSplitterTo(this.propertyGrid, 120);
        }

        private static void MoveSplitterTo(PropertyGrid grid, int x)
        {
            // Reads the grid's non-public gridView field, then calls that object's non-public
            // MoveSplitterTo with x as its only argument.
            FieldInfo fi = typeof(PropertyGrid).GetField("gridView",
               BindingFlags.Instance | BindingFlags.NonPublic);
            if (fi == null) return; // Mono's PropertyGrid has no gridView
            fi.FieldType.GetMethod("MoveSplitterTo",
               BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fi.GetValue(grid), new object[] { x });
        }
        #endregion

        private void collectionListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedIndex = collectionListBox.SelectedIndex;
        }

        void c_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (MyFormClosed != null) MyFormClosed(this, e);
        }

        // Inspect collection form control
        private static void ShowDescription(Control control)
        {
            PropertyGrid propertyGrid = control as PropertyGrid;
            if (propertyGrid != null)
                propertyGrid.HelpVisible = true;
            foreach (Control child in control.Controls)
                ShowDescription(child);
        }

        #region Delayed drag & drop events

        /// <summary>
        /// Fires once per arming: it unhooks itself and stops, then subscribes MouseMove so the
        /// next pointer move may start a drag. If MouseUp stopped the timer first, this never runs
        /// and no drag begins.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Tick -= new EventHandler(timer_Tick);
            timerTickCount++;
            timer.Stop();
            collectionListBox.MouseMove += new MouseEventHandler(collectionListBox_MouseMove);
        }

        private void collectionListBox_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag entering the list is offered Copy, whatever effects the source allows, so
            // a drop onto the same list adds a second item.
            e.Effect = DragDropEffects.Copy;
        }

        private void collectionListBox_DragDrop(object sender, DragEventArgs e)
        {
            // Only text data is used; any other drop just repaints the form.
            String dataString = (string)e.Data.GetData(DataFormats.StringFormat);
            if (dataString != null)
            {
                // Turns the text produced by SerializeToString back into an object of the editor's
                // item type.
                object o = SerializationHelper.SerializeFromString(dataString, this.CollectionItemType);
                //*** Drag&Move, moving instead of copying
                if (e.Effect == DragDropEffects.Move)
                {
                    // For a Move, the list's currently selected item is removed before the dropped
                    // object is added.
                    ListBox listBox = (ListBox)sender;
                    object selectedItem = listBox.SelectedItem;
                    removeItem(selectedItem);
                }
                try
                {
                    addItem(o);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error dropping data: " + ex.Message);
                }
            }
            // Repaints the form after every drop, whether or not an item was added.
            c_collectionForm.Invalidate();
        }

        private void removeItem(object selectedItem)
        {
            object[] selectedItems = new object[1];
            selectedItems[0] = selectedItem;
            // The item is passed as the single argument of the form's non-public RemoveInternal.
            MethodInfo m = c_collectionForm.GetType().GetMethod("RemoveInternal",
                            BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(c_collectionForm, selectedItems);
        }

        private void addItem(object droppedData)
        {
            // Requires the exact type: with CollectionItemType Foo, a Foo is added but an instance
            // of a class derived from Foo throws ApplicationException, and null fails on GetType;
            // the callers catch both and show the message.
            if (droppedData.GetType() == CollectionItemType)
            {
                MethodInfo m = c_collectionForm.GetType().GetMethod("AddItems",
                                BindingFlags.Instance | BindingFlags.NonPublic);
                // AddItems takes an array of items, so the item is wrapped twice: the inner array
                // is that parameter and the outer one is Invoke's argument list.
                object[] arrHack = new object[] { droppedData };
                object[] methodArgs = new object[] { arrHack };
                m.Invoke(c_collectionForm, methodArgs);
            }
            else
                throw new ApplicationException("Data is not of the right type");
        }

        private void collectionListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Unsubscribes first, so one timer tick starts at most one drag; another drag needs a
            // new mouse-down and tick.
            collectionListBox.MouseMove -= new MouseEventHandler(collectionListBox_MouseMove);
            // Nothing is dragged when the grid has no selected object.
            string dataString = propertyGrid.SelectedObject == null ? null : SerializationHelper.SerializeToString(propertyGrid.SelectedObject);
            if (dataString != null)
            {
                // Only a held left button starts the drag, offering every effect to the target.
                if (e.Button == MouseButtons.Left)
                    collectionListBox.DoDragDrop(dataString, DragDropEffects.All);
            }
        }
        private void OnListBoxMouseDown(Object sender, MouseEventArgs e)
        {
            // Raised for every button, before this editor's own handling.
            if (MyMouseDown != null) MyMouseDown(this, e);

            if (e.Button == MouseButtons.Right)
            {
                // Select item that was right clicked
                int index = collectionListBox.IndexFromPoint(e.Location);
                // IndexFromPoint gives a negative value when no item is under the pointer, and the
                // selection is then left unchanged.
                if (index >= 0)
                {
                    // Changing SelectedIndex raises SelectedIndexChanged, which records the same
                    // index, so the check below then holds and a right-click on an item also arms
                    // the timer.
                    collectionListBox.SelectedIndex = index;
                }
                collectionListBox.Refresh();
            }

            // Example: if selectedIndex is 2 and the list's SelectedIndex is still 2 here, a 150
            // ms timer starts; if the two differ, nothing is armed.
            if (collectionListBox.SelectedIndex == selectedIndex)
            {
                timer = new Timer();
                timerTickCount = 0;
                timer.Interval = 150;
                timer.Start();
                // Subscribing after Start is enough, because this timer raises Tick from the
                // message loop, not during this handler.
                timer.Tick += new EventHandler(timer_Tick);
            }
        }

        private void collectionListBox_MouseUp(object sender, MouseEventArgs e)
        {
            // A release before the 150 ms elapse stops the timer, so a plain click never
            // subscribes MouseMove.
            if (timer != null)
                timer.Stop();
        }
        #endregion // Delayed drag & drop events
    }
}
