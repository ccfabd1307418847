/*
 * Lets the user change one menu item and its submenu in a modal dialog that works on a clone, so
 * the caller's entry is untouched until it reads Value after OK. Each field's change handler
 * writes straight into the clone through its setter. UpdateFields copies the clone back into the
 * controls under the internalUpdate flag, so those handlers do not echo the values. UpdateControls
 * enables only what fits a separator, a popup or a command, and FillSubItems rebuilds the submenu
 * list. A submenu item is edited by another instance of this same form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cybero.ShellExtension.Composer.Properties;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// Edits a copy of a menu item and its submenu. Every value goes through MenuItemEntry's
    /// setters, which hold the rules; OK leaves the edited copy in Value, Cancel drops it.
    /// </summary>
    public class MenuItemEntryEditor : Form
    {
        private IContainer components = null;
        private GroupBox grpMenuItem;
        private Label lblLabel;
        private TextBox txtLabel;
        private CheckBox chkSeparator;
        private Label lblExecutable;
        private TextBox txtExecutable;
        private Button btnBrowseExecutable;
        private Label lblParameter;
        private TextBox txtParameter;
        private Label lblHelpString;
        private TextBox txtHelpString;
        private CheckBox chkMultiSelect;
        private Label lblIcon;
        private Panel panIcon;
        private RadioButton rbIconNone;
        private RadioButton rbIconDefault;
        private RadioButton rbIconEmbedded;
        private RadioButton rbIconFile;
        private TextBox txtIconFile;
        private Button btnBrowseIcon;
        private PictureBox picIcon;
        private GroupBox grpSubmenu;
        private Button btnSubNew;
        private Button btnSubEdit;
        private Button btnSubDelete;
        private Button btnSubUp;
        private Button btnSubDown;
        private MenuItemListView lstSubItems;
        private Button btnOK;
        private Button btnCancel;
        private ToolTip ttEditor;

        public MenuItemEntryEditor(Form parent, MenuItemEntry entry)
        {
            this.InitializeComponent();

            this.Owner = parent;
            this.Icon = Program.GetFormIcon();
            // Cloning here is what lets Cancel discard every change, submenu edits included.
            this.value = entry.Clone();

            // UpdateFields needs value set. FillSubItems comes after it and calls UpdateControls
            // again, so the submenu buttons match the filled list.
            this.UpdateFields();
            this.FillSubItems();
        }

        /// <summary>
        /// The edited entry.
        /// </summary>
        public MenuItemEntry Value
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// The columns of the submenu list.
        /// </summary>
        public ListHeader Header
        {
            get
            {
                // The setting is handed to nested editors so their submenu lists show the same
                // columns.
                return this.lstSubItems.HeaderSettings;
            }
            set
            {
                this.lstSubItems.HeaderSettings = value;
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            // components owns the tooltip; the child controls are disposed with the form by the
            // base call.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.ttEditor = new ToolTip(this.components);
            this.grpMenuItem = new GroupBox();
            this.lblLabel = new Label();
            this.txtLabel = new TextBox();
            this.chkSeparator = new CheckBox();
            this.lblExecutable = new Label();
            this.txtExecutable = new TextBox();
            this.btnBrowseExecutable = new Button();
            this.lblParameter = new Label();
            this.txtParameter = new TextBox();
            this.lblHelpString = new Label();
            this.txtHelpString = new TextBox();
            this.chkMultiSelect = new CheckBox();
            this.lblIcon = new Label();
            this.panIcon = new Panel();
            this.rbIconNone = new RadioButton();
            this.rbIconDefault = new RadioButton();
            this.rbIconEmbedded = new RadioButton();
            this.rbIconFile = new RadioButton();
            this.txtIconFile = new TextBox();
            this.btnBrowseIcon = new Button();
            this.picIcon = new PictureBox();
            this.grpSubmenu = new GroupBox();
            this.btnSubNew = new Button();
            this.btnSubEdit = new Button();
            this.btnSubDelete = new Button();
            this.btnSubUp = new Button();
            this.btnSubDown = new Button();
            this.lstSubItems = new MenuItemListView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpMenuItem.SuspendLayout();
            this.panIcon.SuspendLayout();
            this.grpSubmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMenuItem
            // 
            this.grpMenuItem.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpMenuItem.Location = new Point(12, 12);
            this.grpMenuItem.Name = "grpMenuItem";
            this.grpMenuItem.Size = new Size(480, 210);
            this.grpMenuItem.TabIndex = 0;
            this.grpMenuItem.TabStop = false;
            this.grpMenuItem.Text = "Menu Item";

            this.AddField(this.lblLabel, "&Label", this.txtLabel, 19, 78);
            this.AddField(this.lblExecutable, "&Command", this.txtExecutable, 45, 40);
            this.AddField(this.lblParameter, "&Parameter", this.txtParameter, 71, 0);
            this.AddField(this.lblHelpString, "&Help Text", this.txtHelpString, 97, 0);
            this.AddField(this.lblIcon, "&Icon", this.txtIconFile, 175, 40);
            this.lblIcon.Location = new Point(6, 152);

            this.txtLabel.TextChanged += new EventHandler(this.LabelBox_TextChanged);
            this.txtExecutable.TextChanged += new EventHandler(this.ExecutableBox_TextChanged);
            this.txtParameter.TextChanged += new EventHandler(this.ParameterBox_TextChanged);
            this.txtHelpString.TextChanged += new EventHandler(this.HelpStringBox_TextChanged);
            this.txtIconFile.TextChanged += new EventHandler(this.IconFileBox_TextChanged);
            this.ttEditor.SetToolTip(this.txtLabel, "The text of the menu item.");
            this.ttEditor.SetToolTip(this.txtExecutable, "The program that the menu item starts.");
            this.ttEditor.SetToolTip(this.txtParameter, "The program's command line parameters.");
            this.ttEditor.SetToolTip(this.txtHelpString, "The help text that the shell shows for the menu item.");
            this.ttEditor.SetToolTip(this.txtIconFile, "The image file of the menu item's icon.");
            // 
            // chkSeparator
            // 
            this.chkSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkSeparator.Location = new Point(396, 20);
            this.chkSeparator.Name = "chkSeparator";
            this.chkSeparator.Size = new Size(78, 17);
            this.chkSeparator.Text = "&Separator";
            this.ttEditor.SetToolTip(this.chkSeparator, "Make this menu item a separator line.");
            this.chkSeparator.CheckedChanged += new EventHandler(this.Separator_CheckedChanged);
            // 
            // btnBrowseExecutable
            // 
            this.btnBrowseExecutable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowseExecutable.Image = Resources.load;
            this.btnBrowseExecutable.Location = new Point(440, 44);
            this.btnBrowseExecutable.Name = "btnBrowseExecutable";
            this.btnBrowseExecutable.Size = new Size(34, 22);
            this.btnBrowseExecutable.Text = "...";
            this.ttEditor.SetToolTip(this.btnBrowseExecutable, "Choose the program.");
            this.btnBrowseExecutable.Click += new EventHandler(this.ButtonBrowseExecutable_Click);
            // 
            // chkMultiSelect
            // 
            this.chkMultiSelect.Location = new Point(90, 123);
            this.chkMultiSelect.Name = "chkMultiSelect";
            this.chkMultiSelect.Size = new Size(250, 17);
            this.chkMultiSelect.Text = "&Multi-select: one call for all selected items";
            this.chkMultiSelect.CheckedChanged += new EventHandler(this.MultiSelect_CheckedChanged);
            // 
            // panIcon
            // 
            this.panIcon.Controls.AddRange(new Control[] { this.rbIconNone, this.rbIconDefault, this.rbIconEmbedded, this.rbIconFile });
            this.panIcon.Location = new Point(90, 147);
            this.panIcon.Name = "panIcon";
            this.panIcon.Size = new Size(320, 24);
            this.AddIconChoice(this.rbIconNone, "&None", 0, 65);
            this.AddIconChoice(this.rbIconDefault, "&Default", 70, 75);
            this.AddIconChoice(this.rbIconEmbedded, "&Embedded", 150, 90);
            this.AddIconChoice(this.rbIconFile, "&File", 245, 60);
            // 
            // btnBrowseIcon
            // 
            this.btnBrowseIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowseIcon.Image = Resources.load;
            this.btnBrowseIcon.Location = new Point(440, 174);
            this.btnBrowseIcon.Name = "btnBrowseIcon";
            this.btnBrowseIcon.Size = new Size(34, 22);
            this.btnBrowseIcon.Text = "...";
            this.ttEditor.SetToolTip(this.btnBrowseIcon, "Choose the icon file to embed or to use.");
            this.btnBrowseIcon.Click += new EventHandler(this.ButtonBrowseIcon_Click);
            // 
            // picIcon
            // 
            this.picIcon.Location = new Point(56, 148);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new Size(22, 22);
            this.picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            this.grpMenuItem.Controls.AddRange(new Control[] { this.chkSeparator, this.btnBrowseExecutable, this.chkMultiSelect, this.panIcon, this.btnBrowseIcon, this.picIcon });
            // 
            // grpSubmenu
            // 
            this.grpSubmenu.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpSubmenu.Location = new Point(12, 228);
            this.grpSubmenu.Name = "grpSubmenu";
            this.grpSubmenu.Size = new Size(480, 243);
            this.grpSubmenu.TabIndex = 1;
            this.grpSubmenu.TabStop = false;
            this.grpSubmenu.Text = "Submenu Items";
            this.AddSubmenuButton(this.btnSubNew, Resources._new, 0, "Add a new submenu item.", this.ButtonSubNew_Click);
            this.AddSubmenuButton(this.btnSubEdit, Resources.edit, 1, "Edit the selected submenu item.", this.ButtonSubEdit_Click);
            this.AddSubmenuButton(this.btnSubDelete, Resources.delete, 2, "Remove the selected submenu items.", this.ButtonSubDelete_Click);
            this.AddSubmenuButton(this.btnSubUp, Resources.up, 3, "Move up the selected submenu item.", this.ButtonSubUp_Click);
            this.AddSubmenuButton(this.btnSubDown, Resources.down, 4, "Move down the selected submenu item.", this.ButtonSubDown_Click);
            // 
            // lstSubItems
            // 
            this.lstSubItems.AllowColumnReorder = true;
            this.lstSubItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstSubItems.FullRowSelect = true;
            this.lstSubItems.HideSelection = false;
            this.lstSubItems.Location = new Point(6, 48);
            this.lstSubItems.Name = "lstSubItems";
            this.lstSubItems.Size = new Size(468, 189);
            this.lstSubItems.UseCompatibleStateImageBehavior = false;
            this.lstSubItems.View = View.Details;
            this.lstSubItems.SelectedIndexChanged += new EventHandler(this.SubItems_SelectedIndexChanged);
            this.lstSubItems.DoubleClick += new EventHandler(this.ButtonSubEdit_Click);
            this.lstSubItems.UpdateListItems += new EventHandler(this.SubItems_UpdateListItems);
            this.grpSubmenu.Controls.Add(this.lstSubItems);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Image = Resources.ok;
            this.btnOK.Location = new Point(336, 477);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Image = Resources.cancel;
            this.btnCancel.Location = new Point(417, 477);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MenuItemEntryEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(248, 248, 248);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(504, 512);
            this.Controls.Add(this.grpMenuItem);
            this.Controls.Add(this.grpSubmenu);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(520, 480);
            this.Name = "MenuItemEntryEditor";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Menu Item";
            this.grpMenuItem.ResumeLayout(false);
            this.grpMenuItem.PerformLayout();
            this.panIcon.ResumeLayout(false);
            this.grpSubmenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Puts a label and its text box into one row of the menu item group; the text box leaves
        /// room on its right for a button or check box.
        /// </summary>
        private void AddField(Label label, string text, TextBox textBox, int top, int room)
        {
            label.AutoSize = true;
            // The label sits 3 pixels below the top of its text box.
            label.Location = new Point(6, top + 3);
            label.Text = text;
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Location = new Point(90, top);
            // The box starts at x 90 and ends at 474 minus room. Room 78 ends the label box at
            // 396, where the separator check box begins; room 40 ends it at 434, before a browse
            // button at 440.
            textBox.Size = new Size(384 - room, 20);
            this.grpMenuItem.Controls.Add(label);
            this.grpMenuItem.Controls.Add(textBox);
        }

        private void AddIconChoice(RadioButton button, string text, int left, int width)
        {
            button.Location = new Point(left, 3);
            button.Size = new Size(width, 17);
            button.Text = text;
            // All four choices share one handler. Being children of the same panel, they form one
            // group, so checking one unchecks the others.
            button.CheckedChanged += new EventHandler(this.IconChoice_CheckedChanged);
        }

        private void AddSubmenuButton(Button button, Image image, int position, string help, EventHandler handler)
        {
            button.Image = image;
            // Buttons are 26 wide and 28 apart: positions 0 to 4 give x 6, 34, 62, 90 and 118,
            // each with a 2-pixel gap.
            button.Location = new Point(6 + position * 28, 19);
            button.Size = new Size(26, 23);
            button.UseVisualStyleBackColor = true;
            button.Click += handler;
            this.ttEditor.SetToolTip(button, help);
            this.grpSubmenu.Controls.Add(button);
        }

        /// <summary>
        /// Passes every field through its setter again, so that the rules of a separator or a
        /// popup take hold, and shows the result.
        /// </summary>
        private void ApplyRules()
        {
            // Assigning each property to itself reruns its setter against the entry's current
            // state; Label is not passed through again here.
            this.value.Executable = this.value.Executable;
            this.value.Parameter = this.value.Parameter;
            this.value.HelpString = this.value.HelpString;
            this.value.IconFile = this.value.IconFile;
            this.value.MultiSelect = this.value.MultiSelect;

            // Shows whatever the setters kept or changed.
            this.UpdateFields();
        }

        /// <summary>
        /// Shows the entry's values; internalUpdate keeps the change handlers from writing them
        /// back.
        /// </summary>
        private void UpdateFields()
        {
            // Setting a text or a check below raises the change handlers; the flag makes them skip
            // writing back.
            this.internalUpdate = true;

            try
            {
                this.chkSeparator.Checked = this.value.IsSeparator();
                // A separator's stored label is shown as an empty box rather than its marker text.
                this.txtLabel.Text = this.value.IsSeparator() ? "" : this.value.Label;
                this.txtExecutable.Text = this.value.Executable;
                this.txtParameter.Text = this.value.Parameter;
                this.txtHelpString.Text = this.value.HelpString;
                this.chkMultiSelect.Checked = this.value.IsMultiSelect();

                this.rbIconNone.Checked = this.value.IsNoIcon();
                this.rbIconDefault.Checked = this.value.IsDefaultIcon();
                this.rbIconEmbedded.Checked = this.value.IsEmbeddedIcon();
                // Any icon value other than none, default or embedded counts as a file path, so
                // exactly one choice ends up checked.
                this.rbIconFile.Checked = !(this.value.IsNoIcon() || this.value.IsDefaultIcon() || this.value.IsEmbeddedIcon());
                // The path box holds text only for the file choice; for the others it is emptied.
                this.txtIconFile.Text = this.rbIconFile.Checked ? this.value.IconFile : "";
            }
            finally
            {
                // finally clears the flag even if a getter throws, so later user edits are not
                // ignored.
                this.internalUpdate = false;
            }

            // Runs after the flag is cleared; it only enables controls and sets the preview image.
            this.UpdateControls();
        }

        /// <summary>
        /// A separator has only its label; a popup has no command, parameter or multi-select.
        /// </summary>
        private void UpdateControls()
        {
            bool separator = this.value.IsSeparator();
            // An entry counts as a command only when it is neither a separator nor a popup.
            bool command = !separator && !this.value.IsPopup();

            // A popup cannot be turned into a separator, so its check box is disabled.
            this.chkSeparator.Enabled = !this.value.IsPopup();
            this.txtLabel.Enabled = !separator;
            this.txtExecutable.Enabled = command;
            this.btnBrowseExecutable.Enabled = command;
            this.txtParameter.Enabled = command;
            this.chkMultiSelect.Enabled = command;
            this.txtHelpString.Enabled = !separator;
            this.panIcon.Enabled = !separator;
            this.txtIconFile.Enabled = !separator && this.rbIconFile.Checked;
            // Browsing serves both the file choice, which takes the path, and the embedded choice,
            // which reads the file's data in.
            this.btnBrowseIcon.Enabled = !separator && (this.rbIconFile.Checked || this.rbIconEmbedded.Checked);
            this.picIcon.Image = this.value.GetIconImage();
            this.grpSubmenu.Enabled = !separator;

            int count = this.lstSubItems.Items.Count;
            // selected is -1 unless exactly one row is selected, so Edit, Up and Down need a
            // single selection while Delete accepts several.
            int selected = this.lstSubItems.SelectedIndices.Count == 1 ? this.lstSubItems.SelectedIndices[0] : -1;

            this.btnSubEdit.Enabled = selected != -1;
            this.btnSubDelete.Enabled = this.lstSubItems.SelectedIndices.Count > 0;
            this.btnSubUp.Enabled = selected > 0;
            // With 3 rows, selecting row 0 enables only Down, row 2 only Up, and row 1 both.
            this.btnSubDown.Enabled = selected != -1 && selected < count - 1;
        }

        /// <summary>
        /// Rebuilds the submenu rows from the entry's MenuItemList and selects the row at index.
        /// </summary>
        private void FillSubItems(int selected = -1)
        {
            // Repainting is held until EndUpdate, after all rows are added.
            this.lstSubItems.BeginUpdate();
            this.lstSubItems.Items.Clear();

            if (this.lstSubItems.CanDisplayData)
            {
                // keys and texts must stay in the same order; each key names a list column.
                string[] keys = { "type", "label", "help", "executable", "parameter", "icon" };

                foreach (MenuItemEntry entry in this.value.MenuItemList)
                {
                    string[] texts = { entry.IsPopup() ? MainForm.LABEL_COLUMN_TYPE_POPUP : MainForm.LABEL_COLUMN_TYPE_ITEM, entry.Label, entry.HelpString, entry.Executable, entry.Parameter, entry.IconFile };
                    // Every row starts with ItemMaximumCount empty cells, so any column index
                    // found below can be written.
                    ListViewItem row = new ListViewItem(new string[this.lstSubItems.ItemMaximumCount]) { Tag = entry };

                    for (int index = 0; index < keys.Length; index++)
                    {
                        // Columns are found by key, so reordered columns still get the right text,
                        // and a key with no column is skipped.
                        int column = this.lstSubItems.Columns.IndexOfKey(keys[index]);
                        if (column != -1) row.SubItems[column].Text = texts[index];
                    }

                    this.lstSubItems.Items.Add(row);
                }

                // The default -1, or an index past the end, selects nothing.
                if (selected >= 0 && selected < this.lstSubItems.Items.Count)
                {
                    this.lstSubItems.Items[selected].Selected = true;
                    this.lstSubItems.Items[selected].Focused = true;
                }
            }

            this.lstSubItems.EndUpdate();
            // Refreshes the button states for the new rows and selection.
            this.UpdateControls();
        }

        /// <summary>
        /// Runs a file dialog and gives the chosen file, or null when it is cancelled.
        /// </summary>
        private string ChooseFile(string filter, string filename)
        {
            OpenFileDialog ofd = new OpenFileDialog
            {
                Multiselect = false,
                Filter = filter,
                CheckFileExists = true,
                CheckPathExists = true,
                RestoreDirectory = true,
                FileName = filename
            };

            // null means the dialog was cancelled, and callers then keep the old value.
            string result = ofd.ShowDialog(this) == DialogResult.OK ? ofd.FileName : null;

            // The redraw runs whether or not a file was chosen.
            Program.ApplicationRedraw();
            return result;
        }

        #region Event handler

        private void LabelBox_TextChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                this.value.Label = this.txtLabel.Text;
                // Unlike the command, parameter and help handlers, this one also refreshes the
                // controls and the preview.
                this.UpdateControls();
            }
        }

        /// <summary>
        /// A separator keeps its label as "(Separator)"; a separator made an item again needs a
        /// new label.
        /// </summary>
        private void Separator_CheckedChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                // Checking stores the separator marker as the label, and unchecking stores the
                // mandatory placeholder for the user to replace. ApplyRules then reruns the other
                // setters and reloads the fields for the new kind.
                this.value.Label = this.chkSeparator.Checked ? MenuItemEntry.LABEL_VALUE_SEPARATOR : ShellExtensionConfiguration.VALUE_IS_MANDATORY;
                this.ApplyRules();
            }
        }

        private void ExecutableBox_TextChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                this.value.Executable = this.txtExecutable.Text;
            }
        }

        private void ParameterBox_TextChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                this.value.Parameter = this.txtParameter.Text;
            }
        }

        private void HelpStringBox_TextChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                this.value.HelpString = this.txtHelpString.Text;
            }
        }

        private void MultiSelect_CheckedChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                // The flag is stored as text, "True" or "False".
                this.value.MultiSelect = this.chkMultiSelect.Checked.ToString();
            }
        }

        /// <summary>
        /// Only an embedded icon keeps icon data; the other choices drop it.
        /// </summary>
        private void IconChoice_CheckedChanged(object sender, EventArgs args)
        {
            RadioButton button = sender as RadioButton;

            // Changing the choice also raises this event for the button being unchecked; only the
            // newly checked one acts.
            if (!this.internalUpdate && button.Checked)
            {
                if (button == this.rbIconEmbedded)
                {
                    this.value.IconFile = MenuItemEntry.ICONFILE_VALUE_EMBEDDED;
                }
                else
                {
                    // Default stores its marker, File stores the current path box text, and None
                    // stores an empty string; all three clear IconData.
                    this.value.IconFile = button == this.rbIconDefault ? MenuItemEntry.ICONFILE_VALUE_DEFAULT : button == this.rbIconFile ? this.txtIconFile.Text : "";
                    this.value.IconData = "";
                }

                this.UpdateControls();
            }
        }

        private void IconFileBox_TextChanged(object sender, EventArgs args)
        {
            // Typing only counts while File is the choice.
            if (!this.internalUpdate && this.rbIconFile.Checked)
            {
                this.value.IconFile = this.txtIconFile.Text;
                this.UpdateControls();
            }
        }

        private void ButtonBrowseExecutable_Click(object sender, EventArgs args)
        {
            string filename = this.ChooseFile("Programs (*.exe;*.com;*.bat;*.cmd)|*.exe;*.com;*.bat;*.cmd|All files (*.*)|*.*", this.value.Executable);

            if (filename != null)
            {
                // Setting the text raises ExecutableBox_TextChanged, which stores the path in the
                // entry.
                this.txtExecutable.Text = filename;
            }
        }

        /// <summary>
        /// For an embedded icon the chosen file's data is taken in; for a file icon its path.
        /// </summary>
        private void ButtonBrowseIcon_Click(object sender, EventArgs args)
        {
            // The dialog starts from the path box, which is empty unless File is chosen.
            string filename = this.ChooseFile("Icons and images (*.ico;*.png;*.bmp)|*.ico;*.png;*.bmp|All files (*.*)|*.*", this.txtIconFile.Text);

            if (filename != null)
            {
                if (this.rbIconEmbedded.Checked)
                {
                    // On a false result the user is told; UpdateControls runs either way to
                    // refresh the preview.
                    if (this.value.LoadEmbeddedIcon(filename) == false)
                    {
                        MessageBox.Show(this, "The icon could not be read from " + filename + ".", "Embed Icon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    this.UpdateControls();
                }
                else
                {
                    // For File the path goes in through the box, whose change handler stores it.
                    this.txtIconFile.Text = filename;
                }
            }
        }

        private void ButtonSubNew_Click(object sender, EventArgs args)
        {
            // The new item starts with the mandatory placeholder as its label. ApplyRules runs
            // because the entry now has a submenu item, and the new last row is selected: with 3
            // items before, row 3.
            this.value.MenuItemList.Add(new MenuItemEntry(ShellExtensionConfiguration.VALUE_IS_MANDATORY));
            this.ApplyRules();
            this.FillSubItems(this.value.MenuItemList.Count - 1);
        }

        /// <summary>
        /// A submenu item is edited in an editor of its own; on OK a copy of its value takes the
        /// item's place.
        /// </summary>
        private void ButtonSubEdit_Click(object sender, EventArgs args)
        {
            if (this.lstSubItems.SelectedIndices.Count == 1)
            {
                int selected = this.lstSubItems.SelectedIndices[0];
                // The nested editor clones the submenu entry itself, so Cancel there leaves this
                // list unchanged.
                MenuItemEntryEditor editor = new MenuItemEntryEditor(this, this.value.MenuItemList[selected]);

                // The nested editor takes this form's columns and size.
                editor.Header = this.Header;
                editor.Size = this.Size;

                if (DialogResult.OK == editor.ShowDialog(this))
                {
                    // Cloned once more, so the stored item does not share the nested editor's
                    // object.
                    this.value.MenuItemList[selected] = editor.Value.Clone();
                    this.FillSubItems(selected);
                }
            }
        }

        private void ButtonSubDelete_Click(object sender, EventArgs args)
        {
            // Rows are removed by their Tag reference, so removing one does not shift the target
            // of the next.
            foreach (ListViewItem row in this.lstSubItems.SelectedItems)
            {
                this.value.MenuItemList.Remove(row.Tag as MenuItemEntry);
            }

            // ApplyRules runs because emptying the submenu may change what the setters allow; the
            // list is then rebuilt with no selection.
            this.ApplyRules();
            this.FillSubItems();
        }

        private void ButtonSubUp_Click(object sender, EventArgs args)
        {
            this.MoveSubItem(-1);
        }

        private void ButtonSubDown_Click(object sender, EventArgs args)
        {
            this.MoveSubItem(1);
        }

        private void MoveSubItem(int step)
        {
            // Relies on Up and Down being enabled only when exactly one row is selected and it can
            // move. For example, row 2 moved up is removed, inserted at 1 and selected there.
            int selected = this.lstSubItems.SelectedIndices[0];
            MenuItemEntry entry = this.value.MenuItemList[selected];

            this.value.MenuItemList.RemoveAt(selected);
            this.value.MenuItemList.Insert(selected + step, entry);
            this.FillSubItems(selected + step);
        }

        private void SubItems_SelectedIndexChanged(object sender, EventArgs args)
        {
            this.UpdateControls();
        }

        private void SubItems_UpdateListItems(object sender, EventArgs args)
        {
            // value is null until the constructor assigns it, so a refill request before then is
            // skipped.
            if (this.value != null)
            {
                this.FillSubItems();
            }
        }

        /// <summary>
        /// The rules are applied once more, so Value holds what the setters make of the fields.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs args)
        {
            this.ApplyRules();
            // btnOK has no DialogResult of its own, so setting the form's here closes the dialog
            // only after the rules have run.
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// True only while UpdateFields copies values into the controls.
        /// </summary>
        private bool internalUpdate;
        private MenuItemEntry value;
    }
}
