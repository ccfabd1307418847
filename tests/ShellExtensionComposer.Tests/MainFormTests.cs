/*
 * UI tests that drive MainForm through MainFormHost: the start state, creating, editing, deleting
 * and moving entries, the test menu, saving, loading, closing, quitting and the toolbar style.
 * xUnit creates a new instance of the class for each test, so the field initializer opens a fresh
 * form every time and Dispose clears it afterwards. Most tests start from MainFormHost.Sample
 * loaded through a file, so rows 0, 1 and 2 are Edit, the separator and the More popup.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace cybero.ShellExtension.Composer.Tests
{
    public class MainFormTests : IDisposable
    {
        private readonly MainFormHost host = new MainFormHost();

        public void Dispose()
        {
            this.host.Dispose();
        }

        private ListView List
        {
            get { return this.host.Get<ListView>("lstMenuItems"); }
        }

        /// <summary>
        /// The first extension of the form's configuration; it throws when the list is empty, so
        /// use it only after New or Load.
        /// </summary>
        private ShellExtensionEntry Extension
        {
            get { return this.host.Form.ShellExtensions.ShellExtensionList[0]; }
        }

        [Fact]
        public void StartShowsTitleToolbarAndTheEnabledStateOfUpdateControls()
        {
            ToolStrip toolbar = this.host.Get<ToolStrip>("tbMainForm");
            // Separators are dropped, so the expected array holds only the captions, in toolbar
            // order.
            string[] buttons = toolbar.Items.OfType<ToolStripItem>().Where(item => !(item is ToolStripSeparator)).Select(item => item.Text).ToArray();

            // The caption ends with the process architecture in parentheses.
            Assert.Matches(@"^Shell Extension Composer \((x64|x86)\)$", this.host.Form.Text);
            Assert.NotNull(this.host.Form.Icon);
            Assert.Equal(new[] { "&Quit", "&Load", "&Save", "&Close", "&New", "&Edit", "&Delete", "&Import", "&Register", "&Unregister", "&Properties", "&Help" }, buttons);
            Assert.False(this.host.Get<ToolStripItem>("tbButtonSave").Enabled);
            Assert.True(this.host.Get<ToolStripItem>("tbButtonNew").Enabled);
            Assert.False(this.host.Get<ToolStripItem>("tbButtonEdit").Enabled);
            Assert.False(this.host.Get<ToolStripItem>("tbButtonDelete").Enabled);
            Assert.True(this.host.Get<ToolStripItem>("tbButtonRegister").Enabled);
            Assert.False(this.host.Get<ToolStripItem>("tbButtonProperties").Enabled);
            Assert.False(this.host.Get<TextBox>("txtName").Enabled);
            // The empty name box shows a visible child label as a placeholder hint.
            Assert.Equal("Shell Extension's name", this.host.Get<TextBox>("txtName").Controls.OfType<Label>().Single(label => label.Visible).Text);
        }

        [Fact]
        public void NewCreatesAnExtensionWithFreshClassIdAndMandatoryName()
        {
            // With no configuration loaded, the new extension is the only one, so the combo holds
            // just its fresh class id.
            this.host.Click("tbButtonNewExtension");

            ComboBox classID = this.host.Get<ComboBox>("cmbClassID");
            Assert.Single(classID.Items);
            Assert.Equal(this.Extension.ClassID.ToString(), classID.Text);
            Assert.NotEqual(Guid.Empty, this.Extension.ClassID);
            Assert.Equal("(Mandatory)", this.host.Get<TextBox>("txtName").Text);
            // A new extension gets the "(Mandatory)" name placeholder, and the error provider
            // flags it.
            Assert.NotEqual("", this.host.Get<ErrorProvider>("epMainForm").GetError(this.host.Get<TextBox>("txtName")));
            Assert.True(Program.ApplicationDirty);
            Assert.True(this.host.Get<ToolStripItem>("tbButtonSave").Enabled);
            // Registering is disabled right after a new extension is created and not yet saved.
            Assert.False(this.host.Get<ToolStripItem>("tbButtonRegister").Enabled);
        }

        [Fact]
        public void ExtensionFieldsAreKeptInTheEntryAndMarkItUnsaved()
        {
            this.host.Click("tbButtonNew");
            // The flag is cleared so that the next assertion proves the name edit on its own sets
            // it.
            Program.ApplicationDirty = false;
            TextBox name = this.host.Get<TextBox>("txtName");
            ErrorProvider error = this.host.Get<ErrorProvider>("epMainForm");

            name.Text = "Tools";
            Assert.Equal("Tools", this.Extension.Name);
            Assert.Equal("", error.GetError(name));
            Assert.True(Program.ApplicationDirty);

            // An empty name brings back both the error and the placeholder label.
            name.Text = "";
            Assert.NotEqual("", error.GetError(name));
            Assert.True(name.Controls.OfType<Label>().Single().Visible);

            this.host.Get<TextBox>("txtDescription").Text = "Developer tools";
            this.host.Get<CheckBox>("chkLocationsFolders").Checked = true;
            this.host.Get<CheckBox>("chkLocationsDrives").Checked = true;
            // The class id button copies the id string into the name.
            this.host.Click("btnClassIDAsName");

            Assert.Equal("Developer tools", this.Extension.Description);
            // Locations are kept as one string of tags in parentheses, folders before drives when
            // both are set.
            Assert.Equal("(Folders)(Drives)", this.Extension.Locations);
            Assert.Equal(this.Extension.ClassID.ToString(), this.Extension.Name);
        }

        [Fact]
        public void NewWithAnExtensionAddsASelectedMandatoryRow()
        {
            // The first press creates the extension; the second, with an extension present, adds a
            // menu item row; the menu item button adds another, which gives two rows.
            this.host.Click("tbButtonNew");
            this.host.Click("tbButtonNew");
            this.host.Click("tbButtonNewMenuItem");

            Assert.Equal(2, this.List.Items.Count);
            Assert.Equal(2, this.Extension.MenuItemList.Count);
            // The new row becomes the only selection.
            Assert.Equal(new[] { 1 }, this.List.SelectedIndices.Cast<int>());
            // A new item's columns: type "(Item)", placeholders for the label and the executable,
            // and the rest empty.
            Assert.Equal(new[] { "(Item)", "(Mandatory)", "", "(Mandatory)", "", "" }, this.List.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
            // Each row's Tag is the same MenuItemEntry object as in the model, which keeps the
            // list and the model in step.
            Assert.Same(this.Extension.MenuItemList[1], this.List.Items[1].Tag);
        }

        [Fact]
        public void DeleteRemovesSelectedRowsAndThenTheEmptyExtension()
        {
            this.host.Load(MainFormHost.Sample(), "delete.xml");
            // Selecting rows 0 and 2 deletes Edit and More together and leaves only the separator.
            this.List.Items[0].Selected = true;
            this.List.Items[2].Selected = true;

            this.host.Click("tbButtonDelete");
            Assert.Equal(new[] { "(Separator)" }, this.Extension.MenuItemList.Select(entry => entry.Label));
            Assert.Single(this.List.Items);

            this.List.Items[0].Selected = true;
            // The Delete key goes through the list's KeyDown handler and removes the selected rows
            // as the button does.
            this.host.Call("MenuItems_KeyDown", this.List, new KeyEventArgs(Keys.Delete));
            Assert.Empty(this.List.Items);
            // Delete stays enabled with an empty list, and pressing it then removes the extension
            // itself, which leaves the class id combo empty.
            Assert.True(this.host.Get<ToolStripItem>("tbButtonDelete").Enabled);

            this.host.Click("tbButtonDelete");
            Assert.Empty(this.host.Form.ShellExtensions.ShellExtensionList);
            Assert.Empty(this.host.Get<ComboBox>("cmbClassID").Items);
            Assert.False(Program.ApplicationDirty);
        }

        [Fact]
        public void MoveButtonsAndKeysMoveTheRowInListAndModel()
        {
            this.host.Load(MainFormHost.Sample(), "move.xml");
            this.List.Items[0].Selected = true;
            // Lets the selection change handler update the up and down buttons.
            Application.DoEvents();

            Assert.False(this.host.Get<Button>("btnListItemUp").Enabled);
            // Edit moves from row 0 to row 1, giving Separator, Edit, More, and the selection
            // follows it.
            this.host.Click("btnListItemDown");
            Assert.Equal(new[] { "(Separator)", "Edit", "More" }, this.Extension.MenuItemList.Select(entry => entry.Label));
            Assert.Equal(new[] { 1 }, this.List.SelectedIndices.Cast<int>());

            // Ctrl+Down moves Edit to the bottom in both the model and the rows; at the bottom,
            // Down is disabled.
            this.host.Call("MenuItems_KeyDown", this.List, new KeyEventArgs(Keys.Down | Keys.Control));
            Assert.Equal(new[] { "(Separator)", "More", "Edit" }, this.Extension.MenuItemList.Select(entry => entry.Label));
            Assert.Equal(new[] { "(Separator)", "More", "Edit" }, this.List.Items.Cast<ListViewItem>().Select(row => ((MenuItemEntry)row.Tag).Label));
            Assert.False(this.host.Get<Button>("btnListItemDown").Enabled);

            // Ctrl+Up moves Edit back to row 1.
            this.host.Call("MenuItems_KeyDown", this.List, new KeyEventArgs(Keys.Up | Keys.Control));
            Assert.Equal(new[] { "(Separator)", "Edit", "More" }, this.Extension.MenuItemList.Select(entry => entry.Label));
            Assert.True(Program.ApplicationDirty);
        }

        [Fact]
        public void TestMenuShowsSeparatorsIconsAndSubmenus()
        {
            ShellExtensionConfiguration configuration = MainFormHost.Sample();
            // The default icon on Edit gives its menu item an image.
            configuration.ShellExtensionList[0].MenuItemList[0].IconFile = MenuItemEntry.ICONFILE_VALUE_DEFAULT;
            this.host.Load(configuration, "menu.xml");

            this.host.Click("btnTestMenu");
            // The built menu is kept in the button's Tag, which is how the test reaches it.
            ContextMenuStrip menu = (ContextMenuStrip)this.host.Get<Button>("btnTestMenu").Tag;

            // The separator entry shows as a ToolStripSeparator with empty text, and the popup
            // holds its child in DropDownItems.
            Assert.Equal(new[] { "Edit", "", "More" }, menu.Items.Cast<ToolStripItem>().Select(item => item.Text));
            Assert.NotNull(menu.Items[0].Image);
            Assert.IsType<ToolStripSeparator>(menu.Items[1]);
            Assert.Equal("Hash", ((ToolStripMenuItem)menu.Items[2]).DropDownItems.Cast<ToolStripItem>().Single().Text);
            // Closed so that the open menu does not outlive the test's form.
            menu.Close();
        }

        [Fact]
        public void SaveWritesTheKnownFileAndShowsItInTheStatusBar()
        {
            // The file sits in its own subfolder, so moving that folder later leaves the stored
            // path without a directory.
            Directory.CreateDirectory(MainFormHost.TempFile("saving"));
            this.host.Load(MainFormHost.Sample(), Path.Combine("saving", "save.xml"));
            this.host.Get<TextBox>("txtName").Text = "Renamed";
            Assert.True(Program.ApplicationDirty);

            // Saves to the file the configuration was loaded from; no dialog answer is queued.
            this.host.Click("tbButtonSaveSave");

            ShellExtensionConfiguration saved;
            Assert.False(Program.ApplicationDirty);
            Assert.True(ShellExtensionConfiguration.LoadFromFile(MainFormHost.TempFile(Path.Combine("saving", "save.xml")), out saved));
            Assert.Equal("Renamed", saved.ShellExtensionList[0].Name);
            // The status bar shows only the file name, not its folder.
            Assert.Equal("save.xml", this.host.Get<ToolStripStatusLabel>("sblCurrentFile").Text);

            // A file that can no longer be written leaves the data unsaved.
            this.host.Get<TextBox>("txtName").Text = "Unwritten";
            Directory.Move(MainFormHost.TempFile("saving"), MainFormHost.TempFile("moved"));
            this.host.Click("tbButtonSaveSave");
            Assert.True(Program.ApplicationDirty);
        }

        [Fact]
        public void LoadFillsThePanelFromTheConfiguration()
        {
            this.host.Load(MainFormHost.Sample(), "load.xml");

            Assert.Equal("Tools", this.host.Get<TextBox>("txtName").Text);
            Assert.Equal("Developer tools", this.host.Get<TextBox>("txtDescription").Text);
            Assert.True(this.host.Get<CheckBox>("chkLocationsFiles").Checked);
            Assert.False(this.host.Get<CheckBox>("chkLocationsFolders").Checked);
            // Column 0 holds the type; the separator row shows "(Item)" there too, and only the
            // popup shows "(Popup)".
            Assert.Equal(new[] { "(Item)", "(Item)", "(Popup)" }, this.List.Items.Cast<ListViewItem>().Select(row => row.SubItems[0].Text));
            // The executable column shows the file name followed by its folder in parentheses:
            // /opt/tools/edit shows as "edit (/opt/tools)".
            Assert.Equal("edit (/opt/tools)", this.List.Items[0].SubItems[3].Text);
            // Loading leaves nothing marked unsaved.
            Assert.False(Program.ApplicationDirty);
            Assert.True(this.host.Get<ToolStripItem>("tbButtonProperties").Enabled);
        }

        [Fact]
        public void CloseDiscardsInvalidUnsavedDataAndEmptiesThePanel()
        {
            this.host.Load(MainFormHost.Sample(), "close.xml");
            // An empty name makes the data both invalid and unsaved before closing.
            this.host.Get<TextBox>("txtName").Text = "";

            // No dialog answer is queued, so here closing goes through without a modal prompt.
            this.host.Click("tbButtonClose");

            Assert.Empty(this.host.Form.ShellExtensions.ShellExtensionList);
            Assert.Empty(this.host.Get<ComboBox>("cmbClassID").Items);
            Assert.Empty(this.List.Items);
            Assert.False(Program.ApplicationDirty);
            Assert.Equal("", this.host.Get<ToolStripStatusLabel>("sblCurrentFile").Text);
        }

        [Fact]
        public void ASavePromptThatIsCancelledOrWhoseSaveIsCancelledKeepsTheUnsavedData()
        {
            bool closed = false;
            this.host.Form.FormClosed += delegate { closed = true; };
            this.host.Load(MainFormHost.Sample(), "unsaved.xml");
            this.host.Get<TextBox>("txtName").Text = "Renamed";

            // Answer must be queued before Click, because Click returns only after the modal
            // dialog closes. Cancel on the close prompt keeps everything.
            MainFormHost.Answer(DialogResult.Cancel);
            this.host.Click("tbButtonClose");
            Assert.Equal("Renamed", this.Extension.Name);
            Assert.True(Program.ApplicationDirty);

            // Cancel in the Save As dialog leaves the data unsaved.
            MainFormHost.Answer(DialogResult.Cancel);
            this.host.Click("tbButtonSaveSaveAs");
            // Quit asks whether to save: Yes goes to the prompt and Cancel to the file dialog that
            // follows, so the quit stops and the window stays open.
            MainFormHost.Answer(DialogResult.Yes, DialogResult.Cancel);
            this.host.Click("tbButtonQuit");
            Assert.False(closed);
            Assert.Equal("Renamed", this.Extension.Name);
            Assert.True(Program.ApplicationDirty);
        }

        [Fact]
        public void QuitClosesTheWindowWhenNothingIsUnsaved()
        {
            bool closed = false;
            this.host.Form.FormClosed += delegate { closed = true; };

            // With nothing unsaved, quitting closes the window without a prompt and writes the
            // settings file.
            this.host.Click("tbButtonQuit");

            Assert.True(closed);
            Assert.True(File.Exists(ApplicationSettings.Filename));
        }

        [Fact]
        public void ToolbarStyleNeverHidesBothTextAndImage()
        {
            ToolStripItem save = this.host.Get<ToolStripItem>("tbButtonSave");

            // Turning text off from the start style leaves images only.
            this.host.Click("tbContextShowText");
            Assert.Equal(ToolStripItemDisplayStyle.Image, this.host.Form.ToolbarDisplayStyle);
            Assert.Equal(ToolStripItemDisplayStyle.Image, save.DisplayStyle);

            // Turning images off as well would show nothing, so the click is refused: the style
            // stays Image and the image item stays checked.
            this.host.Click("tbContextShowImage");
            Assert.Equal(ToolStripItemDisplayStyle.Image, this.host.Form.ToolbarDisplayStyle);
            Assert.True(this.host.Get<ToolStripMenuItem>("tbContextShowImage").Checked);

            // Text back on, then images off, leaves text only.
            this.host.Click("tbContextShowText");
            this.host.Click("tbContextShowImage");
            Assert.Equal(ToolStripItemDisplayStyle.Text, save.DisplayStyle);
        }
    }
}
