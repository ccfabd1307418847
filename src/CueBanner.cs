using System;
using System.Drawing;
using System.Windows.Forms;

namespace cybero.Utilities
{
    /// <summary>
    /// Shows a grey hint in an empty text box. The hint is a label inside the box, so it needs no
    /// native text box message and shows on every platform.
    /// </summary>
    public static class CueBanner
    {
        public static void SetBanner(TextBox textBox, string text)
        {
            Label banner = new Label
            {
                Text = text,
                ForeColor = SystemColors.GrayText,
                BackColor = Color.Transparent,
                Dock = DockStyle.Fill,
                Cursor = Cursors.IBeam,
                Visible = textBox.TextLength == 0
            };

            // A click on the hint goes to the box beneath it.
            banner.Click += delegate { textBox.Focus(); };
            textBox.TextChanged += delegate { banner.Visible = textBox.TextLength == 0; };

            textBox.Controls.Add(banner);
        }
    }
}
