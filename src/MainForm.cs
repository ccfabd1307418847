/*
 * MainForm is the editor window for one shell extension configuration. The combo box holds one
 * helper per ShellExtensionEntry, and the list view shows the menu items of the selected entry.
 * Name, description and location edits are written straight into that entry object. Most toolbar
 * buttons only raise a GlobalEvents event, so the work runs in handlers subscribed in the
 * constructor and in InitializePanel: Load/Save/Close/Import/Register act on the configuration,
 * then LoadedEvent, ClosedEvent or ImportedEvent rebuild the panel from it.
 * Program.ApplicationDirty is the shared state behind the save prompts and the Save and Register
 * buttons. The internalUpdate flag stops the change handlers from writing back or setting the flag
 * while the panel is filled from code.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using cybero.Utilities;

namespace cybero.ShellExtension.Composer
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Wraps one ShellExtensionEntry for the ClassID combo box, so the combo shows the class ID
        /// while its items still lead back to the entry object in the configuration.
        /// </summary>
        private class ShellExtensionComboHelper
        {
            /// <summary>
            /// A null entry is rejected here, so Value is never null for an item in the combo.
            /// </summary>
            public ShellExtensionComboHelper(ShellExtensionEntry value)
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                this.value = value;
            }

            /// <summary>
            /// Returns the wrapped entry itself rather than a copy, so every write through Value
            /// changes the configuration that is saved and registered.
            /// </summary>
            public ShellExtensionEntry Value
            {
                get
                {
                    return this.value;
                }
            }

            /// <summary>
            /// The combo displays this text, and cmbClassID.Text returns it, which is what
            /// ButtonClassIDAsName_Click copies into the name box. After AutoClassID the combo
            /// keeps the old text until the item is added again.
            /// </summary>
            public override string ToString()
            {
                return this.value.ClassID.ToString();
            }

            private ShellExtensionEntry value;
        }

        /// <summary>
        /// Text for the "type" column: an entry with at least one child in MenuItemList shows as a
        /// popup, and all others show as a plain item.
        /// </summary>
        public const string LABEL_COLUMN_TYPE_POPUP = "(Popup)";
        public const string LABEL_COLUMN_TYPE_ITEM = "(Item)";

        public MainForm()
        {
            // Runs first, because the lines below read this.Text and the controls it creates.
            this.InitializeComponent();

            // Appends the platform to the designer title, for example "Shell Extension Composer
            // (x64)".
            this.Text = this.Text + " (" + (ProcessLauncher.Is64BitPlatform() ? "x64" : "x86") + ")";
            this.Icon = Program.GetFormIcon();

            // Subscribes the file-level handlers. InitializePanel adds the panel-level ones, and
            // all of them must be in place before the toolbar can raise events.
            GlobalEvents.DirtyEvent += GlobalEvents_DirtyEvent;
            GlobalEvents.LoadEvent += GlobalEvents_LoadEvent;
            GlobalEvents.SaveEvent += GlobalEvents_SaveEvent;
            GlobalEvents.CloseEvent += GlobalEvents_CloseEvent;
            GlobalEvents.ChangedEvent += GlobalEvents_ChangedEvent;
            GlobalEvents.ImportEvent += GlobalEvents_ImportEvent;
            GlobalEvents.RegisterEvent += GlobalEvents_RegisterEvent;
            GlobalEvents.UnregisterEvent += GlobalEvents_UnregisterEvent;

            // Runs after the subscriptions. It also sets the first enable state: with an empty
            // configuration the combo has no items, so most of the panel starts disabled.
            this.InitializeControls();
        }

        /// <summary>
        /// Never returns null. The field is set where it is declared, and the getter creates an
        /// empty configuration if it was ever set to null.
        /// </summary>
        internal ShellExtensionConfiguration ShellExtensions
        {
            get
            {
                if (this.shellExtensions == null)
                {
                    this.shellExtensions = new ShellExtensionConfiguration();
                }

                return this.shellExtensions;
            }
            // Private, so only this form replaces the configuration: on load, import, close, and a
            // "No" answer in HandleDirty.
            private set
            {
                this.shellExtensions = value;
            }
        }

        #region Event handler for GlobalEvents

        /// <summary>
        /// Saves only when something is dirty. On invalid data, when the file dialog is cancelled,
        /// or when the file cannot be written, it returns with the dirty flag still set. The
        /// register handler depends on that flag to tell whether the save went through.
        /// </summary>
        private void GlobalEvents_SaveEvent(object sender, EventArgs args)
        {
            // The previous cursor is restored in finally, so the early returns below cannot leave
            // the wait cursor in place.
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // When nothing is dirty there is nothing to write, and the handler only redraws.
                if(Program.ApplicationDirty)
                {
                    string caption, message;

                    // IsValidExtensionName also sets or clears the error icon on the name box.
                    // Because of short-circuiting, the configuration check is skipped when the
                    // name already fails.
                    if (this.IsValidExtensionName() == false || this.ShellExtensions.IsValid(true) == false)
                    {
                        caption = "Save Changes";
                        message = "Some of the Shell Extensions contain invalid data!\nPlease correct them before saving.";

                        MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    string target = this.ShellExtensions.Filename;

                    // An empty Filename sends the user to the save dialog. Its initial name and
                    // folder come from the configuration's defaults.
                    if (string.IsNullOrEmpty(target))
                    {
                        SaveFileDialog sfd = new SaveFileDialog
                        {
                            Filter = this.ShellExtensions.DefaultFilter,
                            CheckFileExists = false,
                            CheckPathExists = true,
                            RestoreDirectory = true,
                            FileName = this.ShellExtensions.DefaultFilename,
                            InitialDirectory = this.ShellExtensions.Filepath
                        };

                        if (sfd.ShowDialog(this) == DialogResult.OK)
                        {
                            target = sfd.FileName;
                        }
                        else
                        {
                            // The dialog was cancelled, so the handler redraws and returns with
                            // the dirty flag still set. HandleDirty and the register handler read
                            // that flag as "not saved".
                            Program.ApplicationRedraw();
                            return;
                        }
                    }

                    // SavedEvent is raised and the dirty flag cleared only when SaveToFile reports
                    // success. On failure nothing else happens here.
                    if (ShellExtensionConfiguration.SaveToFile(target, this.ShellExtensions))
                    {
                        Program.ApplicationDirty = false;
                        GlobalEvents.RaiseSavedEvent(this);
                    }
                }

                Program.ApplicationRedraw();
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void GlobalEvents_LoadEvent(object sender, EventArgs args)
        {
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Unsaved changes are handled first. A Cancel or a save that does not go through
                // stops the load.
                if (this.HandleDirty())
                {
                    OpenFileDialog ofd = new OpenFileDialog
                    {
                        Multiselect = false,
                        Filter = this.ShellExtensions.DefaultFilter,
                        CheckFileExists = true,
                        CheckPathExists = true,
                        RestoreDirectory = true,
                        InitialDirectory = this.ShellExtensions.Filepath
                    };

                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        // Repaints the area the dialog covered before the file is parsed, which
                        // can take a moment.
                        Program.ApplicationRedraw();

                        ShellExtensionConfiguration config;

                        // If parsing fails, the current configuration stays as it is. If
                        // HandleDirty got a "No", the configuration has already been replaced by
                        // an empty one.
                        if (ShellExtensionConfiguration.LoadFromFile(ofd.FileName, out config))
                        {
                            this.ShellExtensions = config;
                            // GlobalEvents_LoadedEvent rebuilds the combo and the list from the
                            // new configuration.
                            GlobalEvents.RaiseLoadedEvent(this);
                        }
                    }
                }

                Program.ApplicationRedraw();
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void GlobalEvents_CloseEvent(object sender, EventArgs args)
        {
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Dirty but invalid data cannot be saved, so the flag is cleared here and
                // HandleDirty will not offer a save that the save handler would refuse. Those
                // changes are dropped without a prompt.
                if (Program.ApplicationDirty && !this.ShellExtensions.IsValid(true))
                {
                    Program.ApplicationDirty = false;
                }

                // On success the configuration is replaced by an empty one and ClosedEvent clears
                // the panel.
                if (this.HandleDirty())
                {
                    this.ShellExtensions = new ShellExtensionConfiguration();
                    GlobalEvents.RaiseClosedEvent(this);
                    // Cleared after ClosedEvent, so the empty configuration ends up clean whatever
                    // the control-change handlers did while the panel was cleared.
                    Program.ApplicationDirty = false;
                }

                Program.ApplicationRedraw();
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void GlobalEvents_ChangedEvent(object sender, EventArgs args)
        {
            // Any sender can report a change this way. The Properties dialog result at
            // ToolbarButtonProperties_Click is one of them.
            Program.ApplicationDirty = true;
            Program.ApplicationRedraw();
        }

        private void GlobalEvents_DirtyEvent(object sender, EventArgs args)
        {
            // Enable states depend on the dirty flag, so every dirty notification refreshes the
            // toolbar, the panel and the status bar together.
            this.UpdateControls();
        }

        private void GlobalEvents_ImportEvent(object sender, EventArgs args)
        {
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (this.HandleDirty())
                {
                    // Reads the extensions already present in the registry into a new
                    // configuration. The current one is replaced only if the import passes
                    // IsValid().
                    ShellExtensionConfiguration config = ShellExtensionRegistry.RegistryImport();

                    if(config.IsValid())
                    {
                        this.ShellExtensions = config;
                        // GlobalEvents_ImportedEvent fills the panel and marks the result dirty.
                        // Because Register is enabled only when clean, it must be saved before it
                        // can be registered.
                        GlobalEvents.RaiseImportedEvent(this);
                    }
                }

                Program.ApplicationRedraw();
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void GlobalEvents_RegisterEvent(object sender, EventArgs args)
        {
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // Chooses the file to register. Unsaved changes are saved first, and registration
                // stops if that save does not go through.
                string target = this.ShellExtensions.Filename;

                if (string.IsNullOrEmpty(target))
                {
                    // No filename and dirty: the save handler shows its dialog. If the flag is
                    // still set afterwards, the save was cancelled or failed, and nothing is
                    // registered.
                    if (Program.ApplicationDirty)
                    {
                        GlobalEvents.RaiseSaveEvent(this);

                        if (Program.ApplicationDirty)
                        {
                            return;
                        }
                        else
                        {
                            target = this.ShellExtensions.Filename;
                        }
                    }
                    else
                    {
                        // No filename and clean: there is nothing of this session to register, so
                        // the user picks an existing configuration file. The dialog suggests
                        // DefaultInstallFilename.
                        OpenFileDialog ofd = new OpenFileDialog
                        {
                            Multiselect = false,
                            Filter = this.ShellExtensions.DefaultFilter,
                            CheckFileExists = true,
                            CheckPathExists = true,
                            RestoreDirectory = true,
                            InitialDirectory = this.ShellExtensions.Filepath,
                            FileName = this.ShellExtensions.DefaultInstallFilename
                        };

                        if (ofd.ShowDialog(this) == DialogResult.OK)
                        {
                            Program.ApplicationRedraw();
                            target = ofd.FileName;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else if(Program.ApplicationDirty)
                {
                    GlobalEvents.RaiseSaveEvent(this);

                    if (Program.ApplicationDirty)
                    {
                        return;
                    }
                    else
                    {
                        target = this.ShellExtensions.Filename;
                    }
                }

                // A clean configuration with a filename skips every branch above and registers the
                // file it was loaded from or saved to.
                if (ShellExtensionInvoker.Register(target) == false)
                {
                    // Win32Exception built from an error code supplies the system's text for that
                    // code. The number and the text both appear in the message.
                    Win32Exception error = new Win32Exception(ShellExtensionInvoker.LastError());

                    string caption = "Register Shell Extension";
                    string message = "Registration failed with system error code [" + ShellExtensionInvoker.LastError() + "]\n" + error.Message;


                    MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Registration changes what is installed, and that drives whether Import and
                // Unregister are enabled.
                this.UpdateControls();
                Program.ApplicationRedraw();
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void GlobalEvents_UnregisterEvent(object sender, EventArgs args)
        {
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // The dialog does the unregistering itself. Afterwards the toolbar is refreshed
                // because installed extensions may be gone.
                UnregisterDialog ud = new UnregisterDialog();
                ud.ShowDialog(this);

                this.UpdateControls();
                Program.ApplicationRedraw();
            }
            finally
            {
                this.Cursor = current;
            }
        }

        #endregion

        #region GUI initialization and event handling

        private void MainForm_Load(object sender, EventArgs args)
        {
            // Stored settings are applied only when Load succeeds. Otherwise the designer defaults
            // stay: a centered window, both text and images on the toolbar, and the default list
            // columns.
            if (ApplicationSettings.Instance.Load())
            {
                ApplicationSettings settings = ApplicationSettings.Instance;

                this.WindowState = settings.MainWindow.State;
                this.Size = settings.MainWindow.Size;
                // A stored position is kept, not centered again when the window shows.
                this.StartPosition = FormStartPosition.Manual;
                this.Location = settings.MainWindow.Location;

                this.ToolbarDisplayStyle = settings.MainWindow.Toolbar.DisplayStyle;

                // Gives the list view its saved column layout, which UpdateListItem reads by
                // column key.
                this.lstMenuItems.HeaderSettings = settings.MainWindow.ListHeader;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs args)
        {
            // A clean configuration closes without asking.
            if (Program.ApplicationDirty)
            {
                // Invalid data cannot be saved, so the only options are to discard it ("Yes"
                // closes) or keep the window open ("No").
                if (this.IsValidExtensionName() == false || this.ShellExtensions.IsValid(true) == false)
                {
                    string caption = "Discard Changes";
                    string message = "Some of the Shell Extensions contain invalid data!\nWould you like to discard made changes?";

                    if (MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        args.Cancel = false;
                    }
                    else
                    {
                        args.Cancel = true;
                    }
                }
                else
                {
                    // Valid data goes through the usual save prompt. A Cancel or a failed save
                    // keeps the window open.
                    args.Cancel = !this.HandleDirty();
                }
            }
            else
            {
                args.Cancel = false;
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs args)
        {
            // Records the current bounds whatever the window state, and the toolbar style and
            // column layout, so MainForm_Load can restore them on the next start.
            ApplicationSettings.Instance.MainWindow.State = this.WindowState;
            ApplicationSettings.Instance.MainWindow.Size = this.Size;
            ApplicationSettings.Instance.MainWindow.Location = this.Location;

            ApplicationSettings.Instance.MainWindow.Toolbar.DisplayStyle = this.ToolbarDisplayStyle;

            ApplicationSettings.Instance.MainWindow.ListHeader = this.lstMenuItems.HeaderSettings;

            ApplicationSettings.Instance.Save();
        }

        private void InitializeControls()
        {
            this.InitializeToolbar();
            this.InitializePanel();

            PropertyInfo pi;

            // Required to prevent screen from flickering.
            pi = typeof(Form).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            // DoubleBuffered is protected on Form and ListView, so it is set through reflection
            // from outside the class.
            pi.SetValue(this, true, null);

            // Required to enforce double buffering on MenuItems.
            pi = typeof(ListView).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            pi.SetValue(this.lstMenuItems, true, null);

            this.UpdateControls();
        }

        /// <summary>
        /// The single refresh point for enable states, used after selection changes, dirty changes,
        /// registration and deletion.
        /// </summary>
        private void UpdateControls()
        {
            this.UpdateToolbar();
            this.UpdatePanel();
            this.UpdateStatusBar(this.ShellExtensions.Filename);
        }

        /// <summary>
        /// Splits a path between text and tooltip, for example "C:\cfg\menu.xml" gives the text
        /// "menu.xml" and the tooltip "C:\cfg". An empty name blanks the text.
        /// </summary>
        private void UpdateStatusBar(string filename)
        {
            try
            {
                if (string.IsNullOrEmpty(filename))
                {
                    this.sblCurrentFile.Text = "";
                }
                else
                {
                    this.sblCurrentFile.ToolTipText = System.IO.Path.GetDirectoryName(filename);
                    this.sblCurrentFile.Text = System.IO.Path.GetFileName(filename);
                }
            }
            catch
            {
                this.sblCurrentFile.Text = "";
            }
        }

        /// <summary>
        /// The toolbar enable rules for New, Edit and Delete come from the panel checks, so the
        /// keyboard and the buttons follow the same logic.
        /// </summary>
        private bool NewEnable()
        {
            return this.PanelCanNew();
        }

        private bool EditEnable()
        {
            return this.PanelCanEdit();
        }

        private bool DeleteEnable()
        {
            return this.PanelCanDelete();
        }

        /// <summary>
        /// Returns false when the user cancels, or when a Yes is followed by a save that does not go
        /// through: the save handler then leaves the dirty flag set. On No, the configuration is
        /// replaced by an empty one and ClosedEvent clears the panel.
        /// </summary>
        private bool HandleDirty()
        {
            bool ok = true;

            if (Program.ApplicationDirty)
            {
                string caption = "Save Changes";
                string message = "Would you like to save made changes?";
                DialogResult result = MessageBox.Show(this, message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Cancel)
                {
                    ok = false;
                }
                else if (result == DialogResult.No)
                {
                    this.ShellExtensions = new ShellExtensionConfiguration();
                    GlobalEvents.RaiseClosedEvent(this);
                    Program.ApplicationDirty = false;
                }
                else if (result == DialogResult.Yes)
                {
                    GlobalEvents.RaiseSaveEvent(this);
                    // The save handler returns nothing, so success is read from the dirty flag it
                    // leaves behind.
                    ok = !Program.ApplicationDirty;
                }
            }

            return ok;
        }

        #endregion

        #region Toolbar GUI

        private void InitializeToolbar()
        {
        }

        private void UpdateToolbar()
        {
            // Save is only offered for unsaved changes. Register is only offered when nothing is
            // unsaved, so registration works from a saved file.
            this.tbButtonSave.Enabled = Program.ApplicationDirty;
            // Asks the registry on every refresh. Unregister shares this result, so both are
            // disabled when no extension is installed.
            this.tbButtonImport.Enabled = ShellExtensionRegistry.HasInstalledExtensions();
            this.tbButtonNew.Enabled = this.NewEnable();
            this.tbButtonEdit.Enabled = this.EditEnable();
            this.tbButtonDelete.Enabled = this.DeleteEnable();
            this.tbButtonRegister.Enabled = !Program.ApplicationDirty;
            this.tbButtonUnregister.Enabled = this.tbButtonImport.Enabled;
            // Properties needs a configuration that passes IsValid().
            this.tbButtonProperties.Enabled = this.ShellExtensions.IsValid();
        }

        /// <summary>
        /// Setting this applies the style to every toolbar item and keeps the two context-menu
        /// checks in step with it.
        /// </summary>
        public ToolStripItemDisplayStyle ToolbarDisplayStyle
        {
            get
            {
                return this.toolbarDisplayStyle;
            }
            set
            {
                this.toolbarDisplayStyle = value;

                // Separators are part of Items as well and receive the same style.
                foreach (ToolStripItem item in this.tbMainForm.Items)
                {
                    item.DisplayStyle = this.toolbarDisplayStyle;
                }

                // Only these three styles map to check marks. Any other style leaves the checks as
                // they were.
                if (this.toolbarDisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                {
                    this.tbContextShowImage.Checked = true;
                    this.tbContextShowText.Checked = true;
                }
                else if (this.toolbarDisplayStyle == ToolStripItemDisplayStyle.Image)
                {
                    this.tbContextShowImage.Checked = true;
                    this.tbContextShowText.Checked = false;
                }
                else if (this.toolbarDisplayStyle == ToolStripItemDisplayStyle.Text)
                {
                    this.tbContextShowImage.Checked = false;
                    this.tbContextShowText.Checked = true;
                }
            }
        }

        #region Event handler for Toolbar ContextMenu

        /// <summary>
        /// CheckOnClick has already flipped the check before Click runs, so Checked is the new
        /// state. At least one of text and image always stays visible.
        /// </summary>
        private void ToolbarContextShowText_Click(object sender, EventArgs args)
        {
            if(this.tbContextShowText.Checked)
            {
                if(this.tbContextShowImage.Checked)
                {
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
                else
                {
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.Text;
                }
            }
            else
            {
                // Unchecking text while the image is already off would show nothing, so the text
                // check is put back and the style stays Text.
                if (!this.tbContextShowImage.Checked)
                {
                    this.tbContextShowText.Checked = true;
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.Text;
                }
                else
                {
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
        }

        /// <summary>
        /// Mirrors ToolbarContextShowText_Click. For example, with only the image shown, unchecking
        /// it re-checks it and keeps Image.
        /// </summary>
        private void ToolbarContextShowImage_Click(object sender, EventArgs args)
        {
            if (this.tbContextShowImage.Checked)
            {
                if (this.tbContextShowText.Checked)
                {
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
                else
                {
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.Image;
                }
            }
            else
            {
                if (!this.tbContextShowText.Checked)
                {
                    this.tbContextShowImage.Checked = true;
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.Image;
                }
                else
                {
                    this.ToolbarDisplayStyle = ToolStripItemDisplayStyle.Text;
                }
            }
        }

        #endregion

        #region Event handler for Toolbar Buttons

        private void ToolbarButtonQuit_Click(object sender, EventArgs args)
        {
            // Goes through FormClosing, so the unsaved-changes rules there apply to Quit as well.
            this.Close();
        }

        private void ToolbarButtonLoad_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseLoadEvent(this);
        }

        /// <summary>
        /// The split button's main part and its Save menu entry raise the same event.
        /// </summary>
        private void ToolbarButtonSave_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseSaveEvent(this);
        }

        private void ToolbarButtonSaveSave_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseSaveEvent(this);
        }

        private void ToolbarButtonSaveSaveAs_Click(object sender, EventArgs args)
        {
            // RenewFilename is called on the configuration before the same save event is raised.
            // The save handler asks for a file only when Filename is empty.
            this.ShellExtensions.RenewFilename();
            GlobalEvents.RaiseSaveEvent(this);
        }

        private void ToolbarButtonClose_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseCloseEvent(this);
        }

        private void ToolbarButtonNew_Click(object sender, EventArgs args)
        {
            // DEFAULT leaves the choice to GlobalEvents_NewEvent: a new extension if none exists,
            // otherwise a new menu item.
            GlobalEvents.RaiseNewEvent(this, new GlobalEvents.NewItemEventArgs(GlobalEvents.NewItemEventArgs.NewItemType.DEFAULT));
        }

        private void ToolbarButtonNewExtension_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseNewEvent(this, new GlobalEvents.NewItemEventArgs(GlobalEvents.NewItemEventArgs.NewItemType.SHELL_EXTENSION));
        }

        private void ToolbarButtonNewMenuItem_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseNewEvent(this, new GlobalEvents.NewItemEventArgs(GlobalEvents.NewItemEventArgs.NewItemType.MENU_ITEM_ENTRY));
        }

        private void ToolbarButtonEdit_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseEditEvent(this);
        }

        private void ToolbarButtonDelete_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseDeleteEvent(this);
        }

        private void ToolbarButtonImport_Click(object sender, EventArgs args)
        {
            // The registry is checked again because it may have changed since the button was last
            // enabled. If nothing is installed, the refresh disables the button.
            if (ShellExtensionRegistry.HasInstalledExtensions() == true)
            {
                GlobalEvents.RaiseImportEvent(this);
            }
            else
            {
                this.UpdateControls();
            }
        }

        private void ToolbarButtonRegister_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseRegisterEvent(this);
        }

        private void ToolbarButtonUnregister_Click(object sender, EventArgs args)
        {
            GlobalEvents.RaiseUnregisterEvent(this);
        }

        private void ToolbarButtonProperties_Click(object sender, EventArgs args)
        {
            // The dialog gets this form. On OK the change is reported through ChangedEvent, which
            // sets the dirty flag.
            PropertiesDialog dialog = new PropertiesDialog(this);

            if (DialogResult.OK == dialog.ShowDialog(this))
            {
                GlobalEvents.RaiseChangedEvent(this);
            }
        }

        private void ToolbarButtonHelp_Click(object sender, EventArgs args)
        {
            // Clicking the Help split button and choosing its Help entry (F1) do the same thing.
            Program.ShowHelp();
        }

        private void ToolbarButtonHelpHelp_Click(object sender, EventArgs args)
        {
            Program.ShowHelp();
        }

        private void ToolbarButtonHelpAbout_Click(object sender, EventArgs args)
        {
            AboutBox dialog = new AboutBox();
            dialog.ShowDialog(this);
        }

        #endregion

        #endregion

        #region Main panel GUI

        private void InitializePanel()
        {
            #region Event handler registration

            // Panel-level subscriptions. These handlers rebuild or change the combo and list after
            // the file-level handlers have replaced or edited the configuration.
            GlobalEvents.LoadedEvent += GlobalEvents_LoadedEvent;
            GlobalEvents.ClosedEvent += GlobalEvents_ClosedEvent;
            GlobalEvents.NewEvent += GlobalEvents_NewEvent;
            GlobalEvents.EditEvent += GlobalEvents_EditEvent;
            GlobalEvents.DeleteEvent += GlobalEvents_DeleteEvent;
            GlobalEvents.ImportedEvent += GlobalEvents_ImportedEvent;

            // The list view's own request to fill or refresh its rows is answered by
            // MenuItems_UpdateListItems.
            this.lstMenuItems.UpdateListItems += this.MenuItems_UpdateListItems;

            #endregion

            // Show ErrorProvider's warning sign at textbox left side.
            this.epMainForm.SetIconAlignment(this.txtName, ErrorIconAlignment.MiddleLeft);
            this.epMainForm.SetIconPadding(this.txtName, 2);

            // Show some hints and explanations for textboxes, if empty.
            CueBanner.SetBanner(this.txtName, "Shell Extension's name");
        }

        /// <summary>
        /// Panel controls are enabled only while at least one extension is in the combo. The arrows
        /// and the test button also need rows.
        /// </summary>
        private void UpdatePanel()
        {
            bool enable;

            enable = this.cmbClassID.Items.Count > 0;
            this.btnNewClassID.Enabled = enable;
            this.btnClassIDAsName.Enabled = enable;

            this.txtName.Enabled = enable;
            this.btnListItemDown.Enabled = enable && this.ListItemMoveable(true);
            this.btnListItemUp.Enabled = enable && this.ListItemMoveable(false);
            this.txtDescription.Enabled = enable;
            this.chkLocationsDrives.Enabled = enable;
            this.chkLocationsFiles.Enabled = enable;
            this.chkLocationsFolders.Enabled = enable;
            this.btnTestMenu.Enabled = enable && this.lstMenuItems.Items.Count > 0;
        }

        public bool PanelCanNew()
        {
            // New is always possible: with no extension it creates one, otherwise it adds a menu
            // item.
            return true;
        }

        public bool PanelCanEdit()
        {
            // Editing needs an extension and exactly one selected row, because the edit handler
            // works on SelectedItems[0].
            return this.cmbClassID.Items.Count > 0 && this.lstMenuItems.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Follows the Delete tooltip. Selected rows delete those items; an empty list with an
        /// extension deletes the extension; rows present but none selected allows nothing.
        /// </summary>
        public bool PanelCanDelete()
        {
            if (this.lstMenuItems.SelectedItems.Count > 0)
            {
                return true;
            }
            else if (this.lstMenuItems.Items.Count == 0)
            {
                if (this.cmbClassID.Items.Count > 0)
                {
                    return true;
                }
                else 
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// With three rows and row 2 selected, down is false (2 is not below 2) and up is true (2
        /// is above 0). With several rows selected, both are false.
        /// </summary>
        private bool ListItemMoveable(bool down)
        {
            if (down)
            {
                // 1. We must have exactly one selected list item.
                // 2. The selected list item's index must be lower than the index of the last item.

                return this.lstMenuItems.SelectedIndices.Count == 1 && this.lstMenuItems.SelectedIndices[0] < (this.lstMenuItems.Items.Count - 1);
            }
            else
            {
                // 1. We must have exactly one selected list item.
                // 2. The selected list item's index must be higher than zero.

                return this.lstMenuItems.SelectedIndices.Count == 1 && this.lstMenuItems.SelectedIndices[0] > 0;
            }
        }

        /// <summary>
        /// An enabled name box that is empty or holds the mandatory marker fails. A disabled box,
        /// when there is no extension, counts as valid. The error icon is set or cleared here as a
        /// side effect.
        /// </summary>
        private bool IsValidExtensionName()
        {
            if(this.txtName.Enabled && ShellExtensionConfiguration.IsEmptyOrMandatory(this.txtName.Text))
            {
                this.epMainForm.SetError(this.txtName, "A Shell Extension's name is mandatory!");
                return false;
            }

            this.epMainForm.SetError(this.txtName, "");
            return true;
        }

        /// <summary>
        /// Null when nothing is selected. Many handlers use .Value on it inside try/catch and do
        /// nothing when it is null.
        /// </summary>
        private ShellExtensionComboHelper SelectedExtension
        {
            get
            {
                return this.cmbClassID.SelectedItem as ShellExtensionComboHelper;
            }
        }

        private ListViewItem CreateListItem(MenuItemEntry entry)
        {
            try
            {
                // Creates one empty subitem slot per possible column, so UpdateListItem can write
                // any column by its index.
                ListViewItem item = new ListViewItem(new string[this.lstMenuItems.ItemMaximumCount]);

                // Returns null when the entry cannot be shown, for example when the list cannot
                // display data. Callers then skip the row.
                if (this.UpdateListItem(item, entry))
                {
                    return item;
                }
            }
            catch
            {
            }

            return null;
        }

        private bool UpdateListItem(ListViewItem item, MenuItemEntry entry)
        {
            try
            {
                if (item != null && entry != null)
                {
                    // When the list cannot display data, the row is left untouched and false is
                    // returned.
                    if (this.lstMenuItems.CanDisplayData)
                    {
                        int column = -1;

                        // Columns are found by key, so reordered or missing columns still get the
                        // right text. A missing key returns -1 and that value is skipped.
                        column = this.lstMenuItems.Columns.IndexOfKey("type");
                        if (column != -1) item.SubItems[column].Text = (entry.MenuItemList.Count > 0) ? LABEL_COLUMN_TYPE_POPUP : LABEL_COLUMN_TYPE_ITEM;

                        column = this.lstMenuItems.Columns.IndexOfKey("label");
                        if (column != -1) item.SubItems[column].Text = entry.Label;

                        column = this.lstMenuItems.Columns.IndexOfKey("help");
                        if (column != -1) item.SubItems[column].Text = entry.HelpString;

                        column = this.lstMenuItems.Columns.IndexOfKey("executable");
                        if (column != -1) item.SubItems[column].Text = this.PrepareDisplayPath(entry.Executable);

                        column = this.lstMenuItems.Columns.IndexOfKey("parameter");
                        if (column != -1) item.SubItems[column].Text = entry.Parameter;

                        column = this.lstMenuItems.Columns.IndexOfKey("icon");
                        if (column != -1) item.SubItems[column].Text = this.PrepareDisplayPath(entry.IconFile);

                        // The Tag links the row back to its model entry. Edit, delete and the move
                        // buttons find the entry through it.
                        item.Tag = entry;

                        return true;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Shows the file name first and the folder in brackets, for example "C:\Tools\app.exe"
        /// gives "app.exe (C:\Tools)", and "app.exe" alone gives "app.exe".
        /// </summary>
        private string PrepareDisplayPath(string fullpath)
        {
            string path = "";
            string name = "";

            if (string.IsNullOrEmpty(fullpath))
            {
                return "";
            }

            try
            {
                path = System.IO.Path.GetDirectoryName(fullpath);
            }
            catch
            {
                path = "";
            }

            try
            {
                name = System.IO.Path.GetFileName(fullpath);
            }
            catch
            {
                name = "";
            }

            // With no usable file name, for example "C:\Tools\", the folder is dropped as well and
            // the result is empty.
            if (ShellExtensionConfiguration.IsEmptyOrMandatory(name))
            {
                path = "";
            }

            if (string.IsNullOrEmpty(path))
            {
                return name;
            }
            else
            {
                return name + " (" + path + ")";
            }
        }

        /// <summary>
        /// Builds a ToolStrip copy of the entries, recursing into popups through DropDownItems. It
        /// returns true only if this level and every nested level got at least one item, so one
        /// empty popup stops the test menu from showing.
        /// </summary>
        private bool AddToTestMenu(ToolStripItemCollection collection, List<MenuItemEntry> entries)
        {
            try
            {
                foreach (MenuItemEntry subEntry in entries)
                {
                    ToolStripItem item = null;

                    if (subEntry.IsSeparator())
                    {
                        item = new ToolStripSeparator();
                    }
                    else
                    {
                        Image image = subEntry.GetIconImage();

                        if (image != null)
                        {
                            item = new ToolStripMenuItem(subEntry.Label, image);
                        }
                        else
                        {
                            item = new ToolStripMenuItem(subEntry.Label);
                        }

                        // The popup is filled before it is added to the parent collection. A
                        // failure below makes this level fail too.
                        if (subEntry.IsPopup())
                        {
                            ToolStripItemCollection subCollection = (item as ToolStripMenuItem).DropDownItems;

                            if (this.AddToTestMenu(subCollection, subEntry.MenuItemList) == false)
                            {
                                return false;
                            }
                        }
                    }

                    collection.Add(item);
                }

                return collection.Count > 0;
            }
            catch
            {
            }

            return false;
        }

        #region Event handler for GlobalEvents

        private void GlobalEvents_NewEvent(object sender, EventArgs args)
        {
            try
            {
                // The empty EventArgs carries no item type. Any other non-NewItemEventArgs value
                // makes eventArgs null, and the exception is swallowed below.
                if (args.Equals(EventArgs.Empty) == false)
                {
                    GlobalEvents.NewItemEventArgs eventArgs = args as GlobalEvents.NewItemEventArgs;
                    bool isExtension = eventArgs.IsShellExtension();
                    // A menu item request counts only when an extension exists for the item to
                    // belong to.
                    bool isMenuItemEntry = eventArgs.IsMenuItemEntry() && this.cmbClassID.Items.Count > 0;

                    if (eventArgs.IsDefault())
                    {
                        if (this.cmbClassID.Items.Count == 0)
                        {
                            isExtension = true;
                        }
                        else
                        {
                            isMenuItemEntry = true;
                        }
                    }

                    if (isExtension)
                    {
                        // A new extension starts with the mandatory marker as its name and a fresh
                        // class ID. It is also added to the combo and selected.
                        ShellExtensionEntry entry = new ShellExtensionEntry(ShellExtensionConfiguration.VALUE_IS_MANDATORY, Guid.NewGuid());

                        // Setting SelectedIndex runs ClassID_SelectedIndexChanged at once and
                        // fills the panel from the new entry before it is added to the
                        // configuration list.
                        this.cmbClassID.SelectedIndex = this.cmbClassID.Items.Add(new ShellExtensionComboHelper(entry));
                        this.ShellExtensions.ShellExtensionList.Add(entry);

                        this.IsValidExtensionName();
                        Program.ApplicationDirty = true;
                    }
                    else if (isMenuItemEntry)
                    {
                        if (this.lstMenuItems.CanDisplayData)
                        {
                            // The entry is appended to the model and its row to the list, both at
                            // the end, so row index and list index stay equal. The move buttons
                            // rely on that.
                            MenuItemEntry entry = new MenuItemEntry(ShellExtensionConfiguration.VALUE_IS_MANDATORY);
                            ListViewItem item = this.CreateListItem(entry);

                            if (item != null)
                            {
                                this.lstMenuItems.SelectedItems.Clear();
                                item.Selected = true;
                                this.SelectedExtension.Value.MenuItemList.Add(entry);
                                this.lstMenuItems.Items.Add(item);

                                Program.ApplicationDirty = true;
                            }
                        }
                        else
                        {
                            // When the list cannot display data, only the model changes. Rows are
                            // built later by MenuItems_UpdateListItems.
                            MenuItemEntry entry = new MenuItemEntry(ShellExtensionConfiguration.VALUE_IS_MANDATORY);

                            this.SelectedExtension.Value.MenuItemList.Add(entry);

                            Program.ApplicationDirty = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void GlobalEvents_EditEvent(object sender, EventArgs args)
        {
            try
            {
                // Any failure, for example no selected row, ends in the empty catch and nothing is
                // edited.
                MenuItemEntry entry = this.lstMenuItems.SelectedItems[0].Tag as MenuItemEntry;
                MenuItemEntryEditor editor = new MenuItemEntryEditor(this, entry);

                editor.Header = ApplicationSettings.Instance.EditorWindow.ListHeader;
                editor.Size = ApplicationSettings.Instance.EditorWindow.Size;

                // The editor works on its own copy. On OK a clone of its result replaces the
                // original at the same position in the model, and the row is re-pointed to that
                // clone.
                if (DialogResult.OK == editor.ShowDialog(this))
                {
                    List<MenuItemEntry> collection = this.SelectedExtension.Value.MenuItemList;

                    MenuItemEntry copy = editor.Value.Clone();

                    collection[collection.IndexOf(entry)] = copy;

                    if (this.UpdateListItem(this.lstMenuItems.SelectedItems[0], copy))
                    {
                        Program.ApplicationDirty = true;
                    }
                }

                // The editor's column layout and size are kept whether the dialog was confirmed or
                // cancelled.
                ApplicationSettings.Instance.EditorWindow.ListHeader = editor.Header;
                ApplicationSettings.Instance.EditorWindow.Size = editor.Size;
            }
            catch
            {
            }

        }

        private void GlobalEvents_DeleteEvent(object sender, EventArgs args)
        {
            try
            {
                // Selected rows are removed from both the model (by Tag) and the list.
                if (this.lstMenuItems.SelectedItems.Count > 0)
                {
                    foreach (ListViewItem item in this.lstMenuItems.SelectedItems)
                    {
                        this.SelectedExtension.Value.MenuItemList.Remove(item.Tag as MenuItemEntry);

                        item.Remove();
                    }

                    Program.ApplicationDirty = true;
                }
                else if (this.lstMenuItems.Items.Count == 0)
                {
                    this.ShellExtensions.ShellExtensionList.Remove(this.SelectedExtension.Value);
                    this.cmbClassID.Items.Remove(this.cmbClassID.SelectedItem);

                    if (this.cmbClassID.Items.Count > 0)
                    {
                        // Selecting the first remaining extension refills the panel through
                        // ClassID_SelectedIndexChanged.
                        this.cmbClassID.SelectedIndex = 0;
                        Program.ApplicationDirty = true;
                    }
                    else
                    {
                        // No extension is left, so the panel is blanked and the configuration is
                        // treated as clean again.
                        this.txtName.Text = "";
                        this.txtDescription.Text = "";
                        this.chkLocationsDrives.Checked = false;
                        this.chkLocationsFiles.Checked = false;
                        this.chkLocationsFolders.Checked = false;

                        this.epMainForm.SetError(this.txtName, "");

                        Program.ApplicationDirty = false;
                    }
                }
            }
            catch
            {
            }
        }

        private void GlobalEvents_LoadedEvent(object sender, EventArgs args)
        {
            // Stops the change handlers from writing the blank values into an entry or setting the
            // dirty flag while the panel is reset.
            this.internalUpdate = true;

            try
            {
                this.cmbClassID.Items.Clear();
                this.lstMenuItems.Items.Clear();
                this.txtName.Text = "";
                this.txtDescription.Text = "";
                this.chkLocationsDrives.Checked = false;
                this.chkLocationsFiles.Checked = false;
                this.chkLocationsFolders.Checked = false;

                this.epMainForm.SetError(this.txtName, "");

                // An invalid configuration leaves the panel empty.
                if(this.ShellExtensions.IsValid())
                {
                    foreach (ShellExtensionEntry extension in this.ShellExtensions.ShellExtensionList)
                    {
                        this.cmbClassID.Items.Add(new ShellExtensionComboHelper(extension));
                    }

                    if (this.cmbClassID.Items.Count > 0)
                    {
                        // Selecting index 0 runs ClassID_SelectedIndexChanged, which sets and
                        // clears internalUpdate itself and loads the first extension's fields and
                        // rows.
                        this.cmbClassID.SelectedIndex = 0;
                    }
                }
            }
            finally
            {
                this.internalUpdate = false;
            }
        }

        private void GlobalEvents_ClosedEvent(object sender, EventArgs args)
        {
            // The combo is emptied first, so SelectedExtension is null when the controls are
            // cleared. The writes in the change handlers then fail inside their own try blocks and
            // no entry is touched.
            this.cmbClassID.Items.Clear();
            this.lstMenuItems.Items.Clear();
            this.txtName.Text = "";
            this.txtDescription.Text = "";
            this.chkLocationsDrives.Checked = false;
            this.chkLocationsFiles.Checked = false;
            this.chkLocationsFolders.Checked = false;

            this.epMainForm.SetError(this.txtName, "");

            this.UpdateControls();
        }

        /// <summary>
        /// Rebuilds the panel exactly like GlobalEvents_LoadedEvent, then marks the imported
        /// configuration dirty.
        /// </summary>
        private void GlobalEvents_ImportedEvent(object sender, EventArgs args)
        {
            this.internalUpdate = true;

            try
            {
                this.cmbClassID.Items.Clear();
                this.lstMenuItems.Items.Clear();
                this.txtName.Text = "";
                this.txtDescription.Text = "";
                this.chkLocationsDrives.Checked = false;
                this.chkLocationsFiles.Checked = false;
                this.chkLocationsFolders.Checked = false;

                this.epMainForm.SetError(this.txtName, "");

                if (this.ShellExtensions.IsValid())
                {
                    foreach (ShellExtensionEntry extension in this.ShellExtensions.ShellExtensionList)
                    {
                        this.cmbClassID.Items.Add(new ShellExtensionComboHelper(extension));
                    }

                    if (this.cmbClassID.Items.Count > 0)
                    {
                        this.cmbClassID.SelectedIndex = 0;
                    }

                    Program.ApplicationDirty = true;
                }
            }
            finally
            {
                this.internalUpdate = false;
            }
        }

        #endregion

        #region Event handler for Main panel Buttons

        /// <summary>
        /// Copies the selected entry into the panel and rebuilds the rows from its MenuItemList.
        /// internalUpdate keeps these assignments from counting as user edits.
        /// </summary>
        private void ClassID_SelectedIndexChanged(object sender, EventArgs args)
        {
            this.internalUpdate = true;

            try
            {
                try
                {
                    this.txtName.Text = "";
                    this.txtDescription.Text = "";
                    this.chkLocationsDrives.Checked = false;
                    this.chkLocationsFiles.Checked = false;
                    this.chkLocationsFolders.Checked = false;

                    this.epMainForm.SetError(this.txtName, "");

                    // Null once the combo has been emptied. The dereference below then throws, is
                    // caught, and leaves the panel blank.
                    ShellExtensionComboHelper helper = this.SelectedExtension;

                    this.txtName.Text = helper.Value.Name;
                    this.txtDescription.Text = helper.Value.Description;
                    this.chkLocationsDrives.Checked = helper.Value.LocationDrives;
                    this.chkLocationsFiles.Checked = helper.Value.LocationFiles;
                    this.chkLocationsFolders.Checked = helper.Value.LocationFolders;

                    this.IsValidExtensionName();

                    this.lstMenuItems.Items.Clear();

                    foreach (MenuItemEntry entry in helper.Value.MenuItemList)
                    {
                        ListViewItem item = this.CreateListItem(entry);
                        if (item != null)
                        {
                            this.lstMenuItems.Items.Add(item);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                this.internalUpdate = false;
                // Runs even after a failure, so the enable states always match what is now shown.
                this.UpdateControls();
            }
        }

        private void ButtonNewClassID_Click(object sender, EventArgs args)
        {
            try
            {
                string caption = "Renew Class ID";
                string message = "Do you really want to renew this class ID?";

                if (DialogResult.Yes == MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    ShellExtensionComboHelper helper = this.SelectedExtension;

                    // AutoClassID gives the entry a new class ID. Removing and re-adding the
                    // helper makes the combo show the new ToString text, and the item moves to the
                    // end of the combo list.
                    helper.Value.AutoClassID();

                    this.cmbClassID.Items.Remove(helper);
                    this.cmbClassID.Items.Add(helper);
                    // Selecting it again refills the panel through ClassID_SelectedIndexChanged.
                    this.cmbClassID.SelectedItem = helper;

                    Program.ApplicationDirty = true;
                }
            }
            catch
            {
            }
        }

        private void ButtonClassIDAsName_Click(object sender, EventArgs args)
        {
            // Text is the selected helper's class ID string. The assignment fires
            // NameBox_TextChanged, which stores the name and sets the dirty flag.
            this.txtName.Text = this.cmbClassID.Text;
            this.IsValidExtensionName();
        }

        private void ButtonListItemDown_Click(object sender, EventArgs args)
        {
            try
            {
                // BeginUpdate is paired with EndUpdate in finally, so the list repaints once even
                // if the move throws.
                this.lstMenuItems.BeginUpdate();

                if (this.lstMenuItems.SelectedItems.Count == 1)
                {
                    int item = this.lstMenuItems.SelectedIndices[0];

                    if (item < this.lstMenuItems.Items.Count - 1)
                    {
                        MenuItemEntry entry = this.lstMenuItems.SelectedItems[0].Tag as MenuItemEntry;

                        // The model and the list are changed with the same index math. For
                        // example, with four rows and row 1 selected, the entry and the row both
                        // end up at index 2.
                        this.SelectedExtension.Value.MenuItemList.Remove(entry);
                        this.SelectedExtension.Value.MenuItemList.Insert(item + 1, entry);

                        ListViewItem row = this.lstMenuItems.SelectedItems[0];

                        // The row is deselected before removal and selected again at its new
                        // place, so SelectedIndices points to the new position.
                        row.Selected = false;
                        row.Remove();
                        this.lstMenuItems.Items.Insert(item + 1, row);

                        row.Selected = true;
                        row.Focused = true;

                        Program.ApplicationDirty = true;
                    }
                    else
                    {
                        // The selection is already at the last row, so the refresh disables the
                        // down arrow.
                        this.UpdateControls();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                this.lstMenuItems.EndUpdate();
            }
        }

        private void ButtonListItemUp_Click(object sender, EventArgs args)
        {
            try
            {
                this.lstMenuItems.BeginUpdate();

                if (this.lstMenuItems.SelectedItems.Count == 1)
                {
                    int item = this.lstMenuItems.SelectedIndices[0];

                    if (item > 0)
                    {
                        MenuItemEntry entry = this.lstMenuItems.SelectedItems[0].Tag as MenuItemEntry;

                        // Mirrors the down move. For example, row 2 of four goes to index 1 in
                        // both the model and the list.
                        this.SelectedExtension.Value.MenuItemList.Remove(entry);
                        this.SelectedExtension.Value.MenuItemList.Insert(item - 1, entry);

                        ListViewItem row = this.lstMenuItems.SelectedItems[0];

                        row.Selected = false;
                        row.Remove();
                        this.lstMenuItems.Items.Insert(item - 1, row);

                        row.Selected = true;
                        row.Focused = true;

                        Program.ApplicationDirty = true;
                    }
                    else
                    {
                        this.UpdateControls();
                    }
                }
            }
            catch
            {
            }
            finally
            {
                this.lstMenuItems.EndUpdate();
            }
        }

        private void ButtonTestMenu_Click(object sender, EventArgs args)
        {
            Cursor current = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (this.SelectedExtension != null)
                {
                    // One ContextMenuStrip is kept in the button's Tag and reused, with its items
                    // cleared before each build.
                    ContextMenuStrip menu = this.btnTestMenu.Tag as ContextMenuStrip;

                    if (menu == null)
                    {
                        menu = new ContextMenuStrip();
                        this.btnTestMenu.Tag = menu;
                    }
                    else
                    {
                        menu.Items.Clear();
                    }

                    if (this.AddToTestMenu(menu.Items, this.SelectedExtension.Value.MenuItemList))
                    {
                        // Opens the menu just below the button: x 0, y the button height. It is
                        // not shown if any level built empty.
                        menu.Show(this.btnTestMenu, new Point(0, this.btnTestMenu.Size.Height));
                    }
                }
            }
            finally
            {
                this.Cursor = current;
            }
        }

        private void NameBox_TextChanged(object sender, EventArgs args)
        {
            // Only user edits write the name into the selected entry and set the dirty flag. The
            // validation below runs in both cases, so the error icon always follows the text.
            if(!this.internalUpdate) 
            {
                try
                {
                    this.SelectedExtension.Value.Name = this.txtName.Text;
                    Program.ApplicationDirty = true;
                }
                catch { }
            }

            this.IsValidExtensionName();
        }

        private void DescriptionBox_TextChanged(object sender, EventArgs args)
        {
            // Same write-back rule as the name box, but without validation because the description
            // is optional.
            if (!this.internalUpdate)
            {
                try
                {
                    this.SelectedExtension.Value.Description = this.txtDescription.Text;
                    Program.ApplicationDirty = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Each location check box writes its own flag into the selected entry when changed by the
        /// user. internalUpdate blocks this while the panel is filled from code.
        /// </summary>
        private void LocationsFiles_CheckedChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                try
                {
                    this.SelectedExtension.Value.LocationFiles = this.chkLocationsFiles.Checked;
                    Program.ApplicationDirty = true;
                }
                catch { }
            }
        }

        private void LocationsFolders_CheckedChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                try
                {
                    this.SelectedExtension.Value.LocationFolders = this.chkLocationsFolders.Checked;
                    Program.ApplicationDirty = true;
                }
                catch { }
            }
        }

        private void LocationsDrives_CheckedChanged(object sender, EventArgs args)
        {
            if (!this.internalUpdate)
            {
                try
                {
                    this.SelectedExtension.Value.LocationDrives = this.chkLocationsDrives.Checked;
                    Program.ApplicationDirty = true;
                }
                catch { }
            }
        }

        #endregion

        #region Event handler for Main panel List

        private void MenuItems_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Selection decides Edit, Delete and the move arrows, so every change refreshes the
            // enable states.
            this.UpdateControls();
        }

        private void MenuItems_UpdateListItems(object sender, EventArgs args)
        {
            // If the list cannot display data, its rows are cleared. An empty list is filled from
            // the selected extension; otherwise each row is refreshed from the entry in its Tag.
            if (this.lstMenuItems.CanDisplayData)
            {
                if (this.lstMenuItems.Items.Count == 0)
                {
                    ShellExtensionComboHelper helper = this.SelectedExtension;

                    if (helper != null)
                    {
                        /*
                         * The list is empty, so its items must be
                         * read from SelectedExtension's MenuItemList.
                         * 
                         */

                        foreach (MenuItemEntry entry in helper.Value.MenuItemList)
                        {
                            ListViewItem item = this.CreateListItem(entry);
                            if (item != null)
                            {
                                this.lstMenuItems.Items.Add(item);
                            }
                        }
                    }
                }
                else
                {
                    foreach (ListViewItem item in this.lstMenuItems.Items)
                    {
                        this.UpdateListItem(item, item.Tag as MenuItemEntry);
                    }
                }
            }
            else
            {
                this.lstMenuItems.Items.Clear();
            }
        }

        private void MenuItems_KeyDown(object sender, KeyEventArgs args)
        {
            // Shortcuts go through the matching button's PerformClick, so the same enable rules
            // apply as for the mouse. KeyCode is used for Delete, so it also fires with modifiers
            // held.
            if (args.KeyCode == Keys.Delete && this.DeleteEnable())
            {
                this.tbButtonDelete.PerformClick();
                args.Handled = true;
            }
            else if (args.KeyData.Equals(Keys.Up | Keys.Control) && this.btnListItemUp.Enabled == true)
            {
                this.btnListItemUp.PerformClick();
                args.Handled = true;
            }
            else if (args.KeyData.Equals(Keys.Down | Keys.Control) && this.btnListItemDown.Enabled == true)
            {
                this.btnListItemDown.PerformClick();
                args.Handled = true;
            }
            else if (args.KeyData.Equals(Keys.Enter) && this.tbButtonEdit.Enabled == true)
            {
                this.tbButtonEdit.PerformClick();
                args.Handled = true;
            }
        }

        private void MenuItems_DoubleClick(object sender, EventArgs args)
        {
            // A double-click edits only when exactly one row is selected and an extension exists,
            // the same rule as the Edit button.
            if (this.tbButtonEdit.Enabled == true)
            {
                this.tbButtonEdit.PerformClick();
            }
        }

        /// <summary>
        /// Only refreshes the error icon. args.Cancel is never set, so focus can leave the box even
        /// with an invalid name.
        /// </summary>
        private void NameBox_Validating(object sender, CancelEventArgs args)
        {
            this.IsValidExtensionName();
        }

        #endregion

        #endregion

        /// <summary>
        /// True while the panel is being filled or cleared from code. The text and check-box
        /// handlers then skip writing into the selected entry and setting the dirty flag.
        /// </summary>
        private bool internalUpdate;
        /// <summary>
        /// Set at declaration, which together with the lazy getter keeps ShellExtensions from ever
        /// returning null.
        /// </summary>
        private ShellExtensionConfiguration shellExtensions = new ShellExtensionConfiguration();
        /// <summary>
        /// Matches the designer, where both context-menu checks start checked. MainForm_Load
        /// overwrites it from settings when they load.
        /// </summary>
        private ToolStripItemDisplayStyle toolbarDisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
    }
}
