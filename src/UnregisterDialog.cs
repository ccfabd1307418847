/*
 * A Windows Forms dialog that lists registered shell extensions by class ID, shows the chosen
 * entry's name and description, and unregisters either that entry or every listed one. The
 * constructor builds the controls, restores the saved window size, then fills the combo box from
 * the registry. Each removal updates the list, and the dialog then enables or disables its
 * controls depending on whether any entries remain. Closing the form stores its size back into the
 * application settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cybero.ShellExtension.Composer.Properties;

namespace cybero.ShellExtension.Composer
{
    public class UnregisterDialog : Form
    {
        private IContainer components = null;
        private Button btnClose;
        private ComboBox cmbClassID;
        private Label lblClassID;
        private GroupBox grpInstalledExtensions;
        private Button btnRemove;
        private CheckBox chkUninstallAll;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblName;
        private TextBox txtName;

        public UnregisterDialog()
        {
            this.InitializeComponent();

            this.Icon = Program.GetFormIcon();
            this.Size = ApplicationSettings.Instance.UnregisterWindow.Size;

            // This must run after InitializeComponent, because it fills cmbClassID, which is
            // created there.
            this.InitializeControls();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.cmbClassID = new ComboBox();
            this.lblClassID = new Label();
            this.grpInstalledExtensions = new GroupBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.chkUninstallAll = new CheckBox();
            this.btnRemove = new Button();
            this.grpInstalledExtensions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Image = Resources.cancel;
            this.btnClose.Location = new Point(297, 227);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // cmbClassID
            // 
            this.cmbClassID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbClassID.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbClassID.FormattingEnabled = true;
            this.cmbClassID.Location = new Point(70, 19);
            this.cmbClassID.Name = "cmbClassID";
            this.cmbClassID.Size = new Size(284, 21);
            this.cmbClassID.TabIndex = 1;
            this.cmbClassID.SelectedIndexChanged += new EventHandler(this.ClassID_SelectedIndexChanged);
            // 
            // lblClassID
            // 
            this.lblClassID.AutoSize = true;
            this.lblClassID.Location = new Point(6, 22);
            this.lblClassID.Name = "lblClassID";
            this.lblClassID.Size = new Size(46, 13);
            this.lblClassID.TabIndex = 0;
            this.lblClassID.Text = "Class &ID";
            this.lblClassID.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // grpInstalledExtensions
            // 
            this.grpInstalledExtensions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpInstalledExtensions.Controls.Add(this.lblName);
            this.grpInstalledExtensions.Controls.Add(this.txtName);
            this.grpInstalledExtensions.Controls.Add(this.lblDescription);
            this.grpInstalledExtensions.Controls.Add(this.txtDescription);
            this.grpInstalledExtensions.Controls.Add(this.chkUninstallAll);
            this.grpInstalledExtensions.Controls.Add(this.btnRemove);
            this.grpInstalledExtensions.Controls.Add(this.lblClassID);
            this.grpInstalledExtensions.Controls.Add(this.cmbClassID);
            this.grpInstalledExtensions.Location = new Point(12, 12);
            this.grpInstalledExtensions.Name = "grpInstalledExtensions";
            this.grpInstalledExtensions.Size = new Size(360, 209);
            this.grpInstalledExtensions.TabIndex = 0;
            this.grpInstalledExtensions.TabStop = false;
            this.grpInstalledExtensions.Text = "Installed Extensions";
            // 
            // lblName
            // 
            this.lblName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(6, 49);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(35, 13);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "&Name";
            this.lblName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtName.Location = new Point(70, 46);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(284, 20);
            this.txtName.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(6, 75);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(60, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "&Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Location = new Point(70, 72);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.Size = new Size(284, 102);
            this.txtDescription.TabIndex = 5;
            // 
            // chkUninstallAll
            // 
            this.chkUninstallAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkUninstallAll.AutoSize = true;
            this.chkUninstallAll.Location = new Point(70, 184);
            this.chkUninstallAll.Name = "chkUninstallAll";
            this.chkUninstallAll.Size = new Size(203, 17);
            this.chkUninstallAll.TabIndex = 6;
            this.chkUninstallAll.Text = "Remove &all installed Shell Extensions.";
            this.chkUninstallAll.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemove.Image = Resources.close;
            this.btnRemove.Location = new Point(279, 180);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = "&Remove";
            this.btnRemove.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.Uninstall_Click);
            // 
            // UnregisterDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(248, 248, 248);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(384, 262);
            this.Controls.Add(this.grpInstalledExtensions);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "UnregisterDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Unregister Shell Extensions";
            this.FormClosed += new FormClosedEventHandler(this.UnregisterDialog_FormClosed);
            this.grpInstalledExtensions.ResumeLayout(false);
            this.grpInstalledExtensions.PerformLayout();
            this.ResumeLayout(false);
        }

        private void InitializeControls()
        {
            this.InitializeControls(ShellExtensionRegistry.RegistryImport());
        }

        /// <summary>
        /// A null configuration leaves the list untouched, but UpdateControls still runs. Setting
        /// SelectedIndex to 0 raises SelectedIndexChanged, which fills the name and description
        /// boxes.
        /// </summary>
        private void InitializeControls(ShellExtensionConfiguration extensions)
        {
            if (extensions != null)
            {
                this.cmbClassID.Items.Clear();

                foreach (ShellExtensionEntry entry in extensions.ShellExtensionList)
                {
                    this.cmbClassID.Items.Add(new ShellExtensionComboHelper(entry));
                }

                if (this.cmbClassID.Items.Count > 0)
                {
                    this.cmbClassID.SelectedIndex = 0;
                }
            }

            this.UpdateControls();
        }

        private void UpdateControls()
        {
            // Every editable control follows one flag and is enabled only while at least one entry
            // is listed.
            Boolean status = this.cmbClassID.Items.Count > 0;

            this.cmbClassID.Enabled = status;
            this.txtName.Enabled = status;
            this.txtDescription.Enabled = status;
            this.chkUninstallAll.Enabled = status;
            this.btnRemove.Enabled = status;
        }

        private void ClassID_SelectedIndexChanged(Object sender, EventArgs args)
        {
            // SelectedItem is null when nothing is selected, so the text boxes keep their
            // contents.
            if (this.SelectedExtension != null)
            {
                this.txtName.Text = this.SelectedExtension.Value.Name;
                this.txtDescription.Text = this.SelectedExtension.Value.Description;
            }
        }

        private ShellExtensionComboHelper SelectedExtension
        {
            get 
            { return this.cmbClassID.SelectedItem as ShellExtensionComboHelper; }
        }

        private void Uninstall_Click(Object sender, EventArgs args)
        {
            if (this.chkUninstallAll.Checked)
            {
                // Each pass removes whatever is at index 0, so every success shrinks the list
                // until it is empty. A failure breaks the loop so the same item is not retried
                // endlessly. For example, with three entries where the second fails, the first is
                // removed and two remain.
                while (this.cmbClassID.Items.Count > 0)
                {
                    if (this.RemoveShellExtension(this.cmbClassID.Items[0] as ShellExtensionComboHelper) == false)
                    {
                        break;
                    }
                }
            }
            else if (this.SelectedExtension != null)
            {
                this.RemoveShellExtension(this.SelectedExtension);
            }

            this.UpdateControls();
        }

        private Boolean RemoveShellExtension(ShellExtensionComboHelper helper)
        {
            if (helper != null)
            {
                Guid current = helper.Value.ClassID;

                // The class ID is passed as its default hyphenated GUID string.
                if (ShellExtensionInvoker.Unregister(current.ToString()))
                {
                    this.cmbClassID.Items.Remove(helper);

                    // Selecting index 0 refreshes the text boxes through SelectedIndexChanged. An
                    // empty list raises nothing, so the boxes are cleared by hand instead.
                    if (this.cmbClassID.Items.Count > 0)
                    {
                        this.cmbClassID.SelectedIndex = 0;
                    }
                    else
                    {
                        this.txtName.Text = "";
                        this.txtDescription.Text = "";
                    }

                    return true;
                }
                else
                {
                    // Win32Exception turns the code from LastError into a system message, which is
                    // shown alongside the number. The method then returns false, which stops the
                    // remove-all loop.
                    Win32Exception exception = new Win32Exception(ShellExtensionInvoker.LastError());

                    MessageBox.Show
                    (
                        this,
                        "Unregistration failed with system error code [" + ShellExtensionInvoker.LastError() + "]\n" + exception.Message,
                        "Unregister Shell Extension",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                    );
                }
            }

            return false;
        }

        private void UnregisterDialog_FormClosed(Object sender, FormClosedEventArgs args)
        {
            // This size is read back by the constructor the next time the dialog opens.
            ApplicationSettings.Instance.UnregisterWindow.Size = this.Size;
        }

        /// <summary>
        /// Helper class to use a shell extension instance in a combo box.
        /// </summary>
        private class ShellExtensionComboHelper
        {
            private ShellExtensionEntry value;

            public ShellExtensionComboHelper(ShellExtensionEntry value)
            {
                // Rejecting null guarantees that Value is never null, which the selection handler
                // and RemoveShellExtension depend on.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                this.value = value;
            }

            public ShellExtensionEntry Value
            {
                get { return this.value; }
            }

            public override String ToString()
            {
                // The combo box displays each item through ToString, so entries appear as class ID
                // GUIDs.
                return this.value.ClassID.ToString();
            }
        }
    }
}
