/*
 * A two-textbox WinForms control that edits the string properties AdapterId and ModuleCode of any
 * object, matched by name through reflection. Assigning DataObject copies those properties into
 * the boxes and enables the control, or clears the boxes and disables it for null. Every text
 * change then writes the box text back to the bound object and raises ValueChanged. If the object
 * lacks one of the properties, that box is neither filled from it nor written back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Nokia.Marvin.Utilities.UI
{
    public class ErrorCompensationTablePropertiesControl : UserControl
    {
        private TextBox tbAdapterId;
        private TextBox tbModuleCode;
        private Label label1;
        private Label label2;
        /// <summary>
        /// The object being edited. Null means nothing is bound.
        /// </summary>
        private object obj;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbAdapterId = new System.Windows.Forms.TextBox();
            this.tbModuleCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbAdapterId
            // 
            this.tbAdapterId.Location = new System.Drawing.Point(1, 17);
            this.tbAdapterId.Name = "tbAdapterId";
            this.tbAdapterId.Size = new System.Drawing.Size(134, 20);
            this.tbAdapterId.TabIndex = 0;
            // 
            // tbModuleCode
            // 
            this.tbModuleCode.Location = new System.Drawing.Point(140, 17);
            this.tbModuleCode.Name = "tbModuleCode";
            this.tbModuleCode.Size = new System.Drawing.Size(134, 20);
            this.tbModuleCode.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Adapter Id :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(140, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Module code :";
            // 
            // ErrorCompensationTablePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbModuleCode);
            this.Controls.Add(this.tbAdapterId);
            this.Name = "ErrorCompensationTablePropertiesControl";
            this.Size = new System.Drawing.Size(276, 40);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Raised with null event arguments after every text change. That includes the changes made
        /// while assigning DataObject.
        /// </summary>
        public event EventHandler ValueChanged;
        private IContainer components = null;

        public ErrorCompensationTablePropertiesControl()
        {
            InitializeComponent();
            this.tbAdapterId.TextChanged += new EventHandler(tbAdapterId_TextChanged);
            this.tbModuleCode.TextChanged += new EventHandler(tbModuleCode_TextChanged);
            // The empty handler means the event always has at least one subscriber.
            ValueChanged += delegate { };
            // Starts unbound, with both boxes empty and the control disabled.
            this.DataObject = null;
        }

        private void tbModuleCode_TextChanged(object sender, EventArgs e)
        {
            // Writes the box text into the bound object's ModuleCode property, if it has one, and
            // then notifies listeners.
            SetValue(DataObject, "ModuleCode", this.tbModuleCode.Text);

            if (ValueChanged != null) ValueChanged(this, null);
        }

        private void tbAdapterId_TextChanged(object sender, EventArgs e)
        {

            SetValue(DataObject, "AdapterId", this.tbAdapterId.Text);
            if (ValueChanged != null) ValueChanged(this, null);
        }

        public string ModuleCode
        {
            get { return tbModuleCode.Text; }
            set { tbModuleCode.Text = value; }
        }

        public string AdapterId
        {
            get { return tbAdapterId.Text; }
            set { tbAdapterId.Text = value; }
        }

        public object DataObject
        {
            private get
            {
                return this.obj;
            }
            set
            {
                // obj is assigned before the boxes are touched. Clearing the boxes fires
                // TextChanged, and SetValue then finds DataObject null and writes nothing. Loading
                // the boxes fires TextChanged too, and that writes the values just read back into
                // the new object.
                this.obj = value;
                if (this.obj == null)
                {
                    tbAdapterId.Text = tbModuleCode.Text = string.Empty;
                    this.Enabled = false;
                }
                else
                {
                    // Properties are matched by exact public name. A value that is null or not a
                    // string reads as null, which shows as an empty box.
                    System.Reflection.PropertyInfo[] pis = this.obj.GetType().GetProperties();
                    foreach (System.Reflection.PropertyInfo pi in pis)
                    {
                        if (pi.Name == "ModuleCode")
                        {
                            tbModuleCode.Text = pi.GetValue(this.obj, null) as string;
                        }
                        else if (pi.Name == "AdapterId")
                        {
                            tbAdapterId.Text = pi.GetValue(this.obj, null) as string;
                        }
                    }
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Writes val into the first public property of obj whose name equals property, and does
        /// nothing if none matches. Callers always pass DataObject, so obj and this.obj are the
        /// same object.
        /// </summary>
        private void SetValue(object obj, string property, string val)
        {
            if (DataObject == null) return;
            System.Reflection.PropertyInfo[] pis = obj.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo pi in pis)
            {
                if (pi.Name == property)
                {
                    pi.SetValue(this.obj, val, null);
                    return;
                }
            }
        }
    }
}
