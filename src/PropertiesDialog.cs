/*
 * Lets the user edit the author and description of the owner's configuration in a modal dialog.
 * The constructor copies the configuration's four values into text boxes, InitializeComponent lays
 * them out in one group box through AddField, and only ButtonOK_Click writes anything back; the
 * file and last-save boxes are read-only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cybero.ShellExtension.Composer.Properties;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// Shows the configuration's author and description for editing, and its file and last save.
    /// OK writes author and description back; Cancel writes nothing.
    /// </summary>
    public class PropertiesDialog : Form
    {
        private IContainer components = null;
        private GroupBox grpConfiguration;
        private Label lblAuthor;
        private TextBox txtAuthor;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblFilename;
        private TextBox txtFilename;
        private Label lblLastSaved;
        private TextBox txtLastSaved;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Taken from the owner in the constructor; the OK handler writes to it directly.
        /// </summary>
        private ShellExtensionConfiguration configuration;

        /// <summary>
        /// The owner and its ShellExtensions must be set, because both are read before the dialog
        /// is shown.
        /// </summary>
        public PropertiesDialog(MainForm owner)
        {
            this.InitializeComponent();

            this.Icon = Program.GetFormIcon();
            this.configuration = owner.ShellExtensions;

            this.txtAuthor.Text = this.configuration.Author;
            this.txtDescription.Text = this.configuration.Description;
            this.txtFilename.Text = this.configuration.Filename;
            // A configuration that was never saved has no save time to show.
            this.txtLastSaved.Text = this.configuration.LastSaved == new DateTime() ? "" : this.configuration.LastSaved.ToString();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows start at tops 19, 45, 150 and 176. The description box is 99 high and runs from 45
        /// to 144, which leaves room for the file row below it. AddField anchors every box to the
        /// top, and the lines after it replace that anchor so the description stretches and the two
        /// lower rows follow the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpConfiguration = new GroupBox();
            this.lblAuthor = new Label();
            this.txtAuthor = new TextBox();
            this.lblDescription = new Label();
            this.txtDescription = new TextBox();
            this.lblFilename = new Label();
            this.txtFilename = new TextBox();
            this.lblLastSaved = new Label();
            this.txtLastSaved = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpConfiguration.SuspendLayout();
            this.SuspendLayout();

            this.AddField(this.lblAuthor, "&Author", this.txtAuthor, 19);
            this.AddField(this.lblDescription, "&Description", this.txtDescription, 45);
            this.AddField(this.lblFilename, "&File", this.txtFilename, 150);
            this.AddField(this.lblLastSaved, "Last &Saved", this.txtLastSaved, 176);

            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Multiline = true;
            this.txtDescription.ScrollBars = ScrollBars.Vertical;
            this.txtDescription.Size = new Size(284, 99);
            this.txtFilename.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFilename.ReadOnly = true;
            this.lblFilename.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtLastSaved.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLastSaved.ReadOnly = true;
            this.lblLastSaved.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // grpConfiguration
            // 
            this.grpConfiguration.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpConfiguration.Location = new Point(12, 12);
            this.grpConfiguration.Name = "grpConfiguration";
            this.grpConfiguration.Size = new Size(360, 209);
            this.grpConfiguration.TabIndex = 0;
            this.grpConfiguration.TabStop = false;
            this.grpConfiguration.Text = "Configuration";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Image = Resources.ok;
            this.btnOK.Location = new Point(216, 227);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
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
            this.btnCancel.Location = new Point(297, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // PropertiesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(248, 248, 248);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 262);
            this.Controls.Add(this.grpConfiguration);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "PropertiesDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.grpConfiguration.ResumeLayout(false);
            this.grpConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Puts a label and its text box into one row of the group box.
        /// </summary>
        private void AddField(Label label, string text, TextBox textBox, int top)
        {
            label.AutoSize = true;
            // Placed three pixels below the box's top so the label's text lines up with the text
            // in the box.
            label.Location = new Point(6, top + 3);
            label.Text = text;
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Location = new Point(70, top);
            textBox.Size = new Size(284, 20);
            this.grpConfiguration.Controls.Add(label);
            this.grpConfiguration.Controls.Add(textBox);
        }

        private void ButtonOK_Click(object sender, EventArgs args)
        {
            this.configuration.Author = this.txtAuthor.Text;
            this.configuration.Description = this.txtDescription.Text;

            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK. Cancel
            // needs no handler, because its button's own DialogResult does the same.
            this.DialogResult = DialogResult.OK;
        }
    }
}
