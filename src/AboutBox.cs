using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using cybero.ShellExtension.Composer.Properties;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// Shows the program's name, version, copyright and description from the assembly's
    /// attributes.
    /// </summary>
    public class AboutBox : Form
    {
        private PictureBox picIcon;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblCopyright;
        private Label lblDescription;
        private Button btnOK;

        public AboutBox()
        {
            Assembly assembly = typeof(AboutBox).Assembly;

            // The labels exist only after this call, so it must run before their texts are set.
            this.InitializeComponent();

            this.Icon = Program.GetFormIcon();
            this.picIcon.Image = this.Icon.ToBitmap();

            // Each of these attributes must be present on the assembly, because its property is
            // read straight from the lookup's result.
            this.lblProduct.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            this.lblVersion.Text = "Version " + assembly.GetName().Version;
            this.lblCopyright.Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
            this.lblDescription.Text = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;
            this.Text = "About " + assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32) };
            this.lblProduct = new Label { Location = new Point(56, 12), Size = new Size(316, 18), Font = new Font(this.Font, FontStyle.Bold) };
            this.lblVersion = new Label { Location = new Point(56, 34), Size = new Size(316, 18) };
            this.lblCopyright = new Label { Location = new Point(56, 56), Size = new Size(316, 18) };
            this.lblDescription = new Label { Location = new Point(56, 78), Size = new Size(316, 40) };
            this.btnOK = new Button
            {
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right,
                DialogResult = DialogResult.OK,
                Image = Resources.ok,
                Location = new Point(297, 127),
                Size = new Size(75, 23),
                Text = "&OK",
                TextImageRelation = TextImageRelation.ImageBeforeText,
                UseVisualStyleBackColor = true
            };

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.BackColor = Color.FromArgb(248, 248, 248);
            this.ClientSize = new Size(384, 162);
            this.Controls.AddRange(new Control[] { this.picIcon, this.lblProduct, this.lblVersion, this.lblCopyright, this.lblDescription, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
