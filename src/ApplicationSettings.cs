/*
 * Keeps one shared settings object, Instance, whose three sections hold the main, unregister and
 * editor window settings with default sizes and states. Load replaces those sections with the ones
 * read from Filename through Serializer, and Save writes the whole object back after making sure
 * its folder exists. Both return false on failure and leave the settings in memory as they were.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using cybero.generic;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// The window, toolbar and column settings that are restored at the next start. They live in
    /// one XML file in the user's application-data folder, which the first save creates.
    /// </summary>
    [XmlRoot("ApplicationSettings")]
    public class ApplicationSettings
    {
        public class ToolbarSettings
        {
            public ToolStripItemDisplayStyle DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        public class MainWindowSettings
        {
            public FormWindowState State = FormWindowState.Normal;
            public Size Size = new Size(640, 480);
            public Point Location = new Point(0, 0);
            public ToolbarSettings Toolbar = new ToolbarSettings();
            /// <summary>
            /// Null until a list's header settings are stored; MenuItemListView then shows all six
            /// columns at their default widths.
            /// </summary>
            public ListHeader ListHeader;
        }

        public class UnregisterWindowSettings
        {
            public Size Size = new Size(470, 330);
        }

        public class EditorWindowSettings
        {
            public Size Size = new Size(520, 560);
            public ListHeader ListHeader;
        }

        public MainWindowSettings MainWindow = new MainWindowSettings();
        public UnregisterWindowSettings UnregisterWindow = new UnregisterWindowSettings();
        public EditorWindowSettings EditorWindow = new EditorWindowSettings();

        public static ApplicationSettings Instance
        {
            get
            {
                return instance;
            }
        }

        public static string Filename
        {
            get
            {
                // Resolves to the user's application-data folder plus
                // cybero\ShellExtensionComposer\settings.xml; the folder part is what Save
                // creates.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "cybero", "ShellExtensionComposer", "settings.xml");
            }
        }

        /// <summary>
        /// Returns false when there is no file or it does not load; the settings then stay as they
        /// are.
        /// </summary>
        public bool Load()
        {
            ApplicationSettings settings;

            if (Serializer.Load<ApplicationSettings>(Filename, out settings))
            {
                // Each section is taken over as a whole, so none of the values held before survive
                // in these sections.
                this.MainWindow = settings.MainWindow;
                this.UnregisterWindow = settings.UnregisterWindow;
                this.EditorWindow = settings.EditorWindow;
                return true;
            }

            return false;
        }

        public bool Save()
        {
            try
            {
                // CreateDirectory does nothing when the folder exists; an exception here, for
                // example from missing rights, becomes false before any write is tried.
                Directory.CreateDirectory(Path.GetDirectoryName(Filename));
            }
            catch
            {
                return false;
            }

            return Serializer.Save<ApplicationSettings>(Filename, this);
        }

        /// <summary>
        /// Created when the type is initialized, with the field defaults, so Instance is never null
        /// even if Load is never called.
        /// </summary>
        private static ApplicationSettings instance = new ApplicationSettings();
    }
}
