using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using cybero.ShellExtension.Composer.Properties;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// Starts the main window and holds the state that all windows share.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The help page, shipped beside the executable.
        /// </summary>
        public const string HELP_FILENAME = "ShellExtensionComposer.html";

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// The unsaved-changes flag. Every assignment raises GlobalEvents' dirty event, so the
        /// controls follow the state.
        /// </summary>
        public static bool ApplicationDirty
        {
            get
            {
                return applicationDirty;
            }
            set
            {
                applicationDirty = value;
                GlobalEvents.RaiseDirtyEvent(null);
            }
        }

        public static Icon GetFormIcon()
        {
            return Resources.composer;
        }

        /// <summary>
        /// Repaints the open windows at once, for example after a dialog has closed and before
        /// longer work goes on.
        /// </summary>
        public static void ApplicationRedraw()
        {
            foreach (Form form in Application.OpenForms)
            {
                form.Refresh();
            }
        }

        /// <summary>
        /// Opens the help page in the system's help viewer (under Mono the program that
        /// MONO_HELP_VIEWER names). When that fails, a message box says why.
        /// </summary>
        public static void ShowHelp()
        {
            string filename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HELP_FILENAME);

            try
            {
                Help.ShowHelp(Form.ActiveForm, filename);
            }
            catch (Exception exception)
            {
                string caption = "Help";
                string message = "The help page " + filename + " could not be opened.\n" + exception.Message;

                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static bool applicationDirty;
    }
}
