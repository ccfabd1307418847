/*
 * Runs the main window through MainFormHost and checks the item editor, the properties dialog and
 * the about box. A test first registers a callback with WhenShown, then clicks the button or sends
 * the key that opens the dialog. The callback fills the dialog's fields and presses a button, and
 * the test then checks the model, the list rows and Program.ApplicationDirty.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace cybero.ShellExtension.Composer.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own host, and Dispose
    /// releases it afterwards.
    /// </summary>
    public class DialogTests : IDisposable
    {
        private readonly MainFormHost host = new MainFormHost();

        public void Dispose()
        {
            this.host.Dispose();
        }

        private static T Get<T>(Form form, string field)
        {
            return MainFormHost.Get<T>(form, field);
        }

        private ListView List
        {
            get { return this.host.Get<ListView>("lstMenuItems"); }
        }

        /// <summary>
        /// Read again on each use, so the assertions see whatever entry the model holds at that
        /// moment.
        /// </summary>
        private MenuItemEntry First
        {
            get { return this.host.Form.ShellExtensions.ShellExtensionList[0].MenuItemList[0]; }
        }

        [Fact]
        public void EditorOkPutsTheEditedFieldsIntoRowAndModel()
        {
            // After these two clicks the model has a first extension with a first menu item, which
            // the assertions read.
            this.host.Click("tbButtonNew");
            this.host.Click("tbButtonNew");

            // Registered before the click, because the click blocks inside the modal dialog until
            // the callback closes it.
            MainFormHost.WhenShown<MenuItemEntryEditor>(editor =>
            {
                Get<TextBox>(editor, "txtLabel").Text = "Open";
                Get<TextBox>(editor, "txtExecutable").Text = "/usr/bin/xdg-open";
                Get<TextBox>(editor, "txtParameter").Text = "%1";
                Get<TextBox>(editor, "txtHelpString").Text = "Opens the file";
                Get<CheckBox>(editor, "chkMultiSelect").Checked = false;
                Get<RadioButton>(editor, "rbIconDefault").Checked = true;
                Get<Button>(editor, "btnOK").PerformClick();
            });
            this.host.Click("tbButtonEdit");

            // MultiSelect is kept as the text "False", and the default-icon choice is stored as
            // "(Default)".
            Assert.Equal(new[] { "Open", "/usr/bin/xdg-open", "%1", "Opens the file", "False", "(Default)" }, new[] { this.First.Label, this.First.Executable, this.First.Parameter, this.First.HelpString, this.First.MultiSelect, this.First.IconFile });
            // Sub-items follow the column order type, label, help, command, parameter and icon.
            // The command shows its file name with its directory in parentheses, so
            // "/usr/bin/xdg-open" becomes "xdg-open (/usr/bin)".
            Assert.Equal(new[] { "(Item)", "Open", "Opens the file", "xdg-open (/usr/bin)", "%1", "(Default)" }, this.List.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
            // The row's Tag holds the model entry itself, not a copy.
            Assert.Same(this.First, this.List.Items[0].Tag);
            Assert.True(Program.ApplicationDirty);
        }

        [Fact]
        public void EditorCancelChangesNothing()
        {
            this.host.Load(MainFormHost.Sample(), "cancel.xml");
            MenuItemEntry entry = this.First;
            // The Enter key edits the selected row, so a row must be selected first.
            this.List.Items[0].Selected = true;

            MainFormHost.WhenShown<MenuItemEntryEditor>(editor =>
            {
                Get<TextBox>(editor, "txtLabel").Text = "Changed";
                Get<CheckBox>(editor, "chkSeparator").Checked = true;
                Get<Button>(editor, "btnCancel").PerformClick();
            });
            // Pressing Enter in the list opens the same editor that the Edit button opens.
            this.host.Call("MenuItems_KeyDown", this.List, new KeyEventArgs(Keys.Enter));

            // The model still holds the same entry object, and its fields are the loaded ones.
            Assert.Same(entry, this.First);
            Assert.Equal(new[] { "Edit", "/opt/tools/edit" }, new[] { entry.Label, entry.Executable });
            Assert.Equal("Edit", this.List.Items[0].SubItems[1].Text);
            // Loading leaves the flag false, and cancelling the editor does not set it.
            Assert.False(Program.ApplicationDirty);
        }

        [Fact]
        public void EditorSeparatorAndChildrenFollowTheEntryRules()
        {
            this.host.Load(MainFormHost.Sample(), "children.xml");
            this.List.Items[0].Selected = true;

            MainFormHost.WhenShown<MenuItemEntryEditor>(editor =>
            {
                Get<CheckBox>(editor, "chkSeparator").Checked = true;
                // Checking separator clears the command and disables its box.
                Assert.Equal("", Get<TextBox>(editor, "txtExecutable").Text);
                Assert.False(Get<TextBox>(editor, "txtExecutable").Enabled);
                Get<CheckBox>(editor, "chkSeparator").Checked = false;
                Get<TextBox>(editor, "txtLabel").Text = "Parent";

                Get<Button>(editor, "btnSubNew").PerformClick();
                Get<Button>(editor, "btnSubNew").PerformClick();
                // The command box stays disabled while the item has sub-items, and the saved item
                // has an empty command and parameter.
                Assert.False(Get<TextBox>(editor, "txtExecutable").Enabled);
                Assert.Equal(2, Get<ListView>(editor, "lstSubItems").Items.Count);
                // Two sub-items were added, so one is left; it keeps the label a new sub-item
                // gets, "(Mandatory)".
                Get<Button>(editor, "btnSubDelete").PerformClick();
                Get<Button>(editor, "btnOK").PerformClick();
            });
            this.host.Click("tbButtonEdit");

            Assert.Equal(new[] { "Parent", "", "" }, new[] { this.First.Label, this.First.Executable, this.First.Parameter });
            Assert.Equal("(Mandatory)", this.First.MenuItemList.Single().Label);
            // The type column shows "(Popup)" for an item with sub-items.
            Assert.Equal("(Popup)", this.List.Items[0].SubItems[0].Text);

            this.host.Click("btnTestMenu");
            // The test menu built by the button is kept in its Tag, and the sub-item appears there
            // as a drop-down item.
            ContextMenuStrip menu = (ContextMenuStrip)this.host.Get<Button>("btnTestMenu").Tag;
            Assert.Equal("(Mandatory)", ((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>().Single().Text);
            // Closed so the menu does not stay open after the test.
            menu.Close();
        }

        [Fact]
        public void PropertiesOkKeepsAuthorAndDescriptionAndCancelKeepsNothing()
        {
            this.host.Load(MainFormHost.Sample(), "properties.xml");
            string filename = null;

            MainFormHost.WhenShown<PropertiesDialog>(dialog =>
            {
                filename = Get<TextBox>(dialog, "txtFilename").Text;
                Get<TextBox>(dialog, "txtAuthor").Text = "Alice";
                Get<TextBox>(dialog, "txtDescription").Text = "Tools of the team";
                Get<Button>(dialog, "btnOK").PerformClick();
            });
            this.host.Click("tbButtonProperties");

            // The file box shows the full path of the loaded file.
            Assert.Equal(MainFormHost.TempFile("properties.xml"), filename);
            Assert.Equal("Alice", this.host.Form.ShellExtensions.Author);
            Assert.Equal("Tools of the team", this.host.Form.ShellExtensions.Description);
            Assert.True(Program.ApplicationDirty);

            // Reset here so the second half checks only what Cancel does.
            Program.ApplicationDirty = false;
            MainFormHost.WhenShown<PropertiesDialog>(dialog =>
            {
                Get<TextBox>(dialog, "txtAuthor").Text = "Bob";
                Get<Button>(dialog, "btnCancel").PerformClick();
            });
            this.host.Click("tbButtonProperties");

            Assert.Equal("Alice", this.host.Form.ShellExtensions.Author);
            Assert.False(Program.ApplicationDirty);
        }

        [Fact]
        public void AboutShowsNameVersionAndCopyright()
        {
            // Built directly, without the host; the using block disposes it.
            using (AboutBox about = new AboutBox())
            {
                Assert.Equal("Shell Extension Composer", Get<Label>(about, "lblProduct").Text);
                Assert.Equal("Version 1.0.0.0", Get<Label>(about, "lblVersion").Text);
                Assert.StartsWith("Copyright", Get<Label>(about, "lblCopyright").Text);
                Assert.NotNull(about.Icon);
            }
        }
    }
}
