/*
 * Tests the data model without a form: saving and loading a configuration file, the normalising
 * setters of MenuItemEntry, embedded icons, and the IsValid rules at each level. Files go into
 * MainFormHost's temporary folder, and touching MainFormHost also redirects the registry and
 * configuration paths before any model code runs.
 */
using System;
using System.IO;
using System.Linq;

using Xunit;

namespace cybero.ShellExtension.Composer.Tests
{
    public class ModelTests
    {
        [Fact]
        public void SaveAndLoadRoundTripAdjustsSeparatorsPopupsAndMissingCommands()
        {
            string filename = MainFormHost.TempFile("roundtrip.xml");
            ShellExtensionConfiguration configuration = MainFormHost.Sample();
            ShellExtensionEntry extension = configuration.ShellExtensionList[0];
            MenuItemEntry noCommand = new MenuItemEntry("Run", "/bin/run");
            ShellExtensionConfiguration loaded;

            // A null executable is written as the "(Mandatory)" placeholder, as the check of the
            // file text below shows.
            noCommand.Executable = null;
            extension.MenuItemList.Add(noCommand);
            configuration.Author = "Alice";

            Assert.True(ShellExtensionConfiguration.SaveToFile(filename, configuration));
            // SaveToFile records the path in the configuration, and LoadFromFile does the same on
            // the loaded one.
            Assert.Equal(filename, configuration.Filename);
            Assert.Contains("<Executable>(Mandatory)</Executable>", File.ReadAllText(filename));
            Assert.True(ShellExtensionConfiguration.LoadFromFile(filename, out loaded));

            ShellExtensionEntry entry = loaded.ShellExtensionList.Single();
            Assert.Equal(filename, loaded.Filename);
            Assert.Equal("Alice", loaded.Author);
            Assert.Equal(configuration.LastSaved, loaded.LastSaved);
            Assert.Equal(extension.ClassID, entry.ClassID);
            Assert.Equal(new[] { "Tools", "Developer tools", "(Files)" }, new[] { entry.Name, entry.Description, entry.Locations });
            // Executables in the order Edit, separator, popup, Run: the separator and the popup
            // come back empty, and the missing command comes back as the placeholder.
            Assert.Equal(new[] { "/opt/tools/edit", "", "", "(Mandatory)" }, entry.MenuItemList.Select(item => item.Executable));
            Assert.Equal("", entry.MenuItemList[2].MultiSelect);
            Assert.Equal("/opt/tools/hash", entry.MenuItemList[2].MenuItemList[0].Executable);
            // The placeholder executable makes the deep check fail.
            Assert.False(loaded.IsValid(true));

            // A root element with no content is rejected, and so is a file that does not exist.
            File.WriteAllText(filename, "<ShellExtensionConfiguration/>");
            Assert.False(ShellExtensionConfiguration.LoadFromFile(filename, out loaded));
            Assert.False(ShellExtensionConfiguration.LoadFromFile(filename + ".missing", out loaded));
        }

        [Fact]
        public void MenuItemEntrySettersFollowTheSeparatorPopupAndIconRules()
        {
            // A parameterless entry is a separator: the setters for executable, help and icon file
            // leave those values empty, but the IconData set here is kept.
            MenuItemEntry separator = new MenuItemEntry { IconData = "0A" };
            separator.Executable = "/bin/ls";
            separator.HelpString = "help";
            separator.IconFile = "(Default)";
            Assert.Equal(new[] { "", "", "", "0A" }, new[] { separator.Executable, separator.HelpString, separator.IconFile, separator.IconData });

            MenuItemEntry popup = new MenuItemEntry("More", "/bin/more");
            popup.MenuItemList.Add(new MenuItemEntry("Child", "/bin/child"));
            // Once a popup has children, the executable, parameter and multi-select setters clear
            // the value, and IsMultiSelect reports true.
            popup.Executable = "/bin/ls";
            popup.Parameter = "%1";
            popup.MultiSelect = "False";
            Assert.Equal(new[] { "", "", "" }, new[] { popup.Executable, popup.Parameter, popup.MultiSelect });
            Assert.True(popup.IsMultiSelect());

            // Executable is trimmed; a directory path such as /opt/ becomes the placeholder, and
            // the placeholder is matched without regard to case.
            MenuItemEntry item = new MenuItemEntry("Item", "  /bin/ls  ");
            Assert.Equal("/bin/ls", item.Executable);
            item.Executable = "/opt/";
            Assert.Equal("(Mandatory)", item.Executable);
            item.Executable = "(MANDATORY)";
            Assert.Equal("(Mandatory)", item.Executable);
            // Icon keywords are trimmed, matched without regard to case and stored in their
            // canonical spelling; other paths are only trimmed.
            item.IconFile = " (default) ";
            Assert.True(item.IsDefaultIcon());
            Assert.Equal("(Default)", item.IconFile);
            item.IconFile = "(EMBEDDED)";
            Assert.Equal("(Embedded)", item.IconFile);
            item.IconFile = " /icons/a.png ";
            Assert.Equal("/icons/a.png", item.IconFile);
            // "False" turns multi-select off, while other text such as "maybe" counts as on.
            item.MultiSelect = "False";
            Assert.False(item.IsMultiSelect());
            item.MultiSelect = "maybe";
            Assert.True(item.IsMultiSelect());

            // Clone copies the child entries too, so renaming a child of the clone leaves the
            // source unchanged.
            MenuItemEntry clone = popup.Clone();
            clone.MenuItemList[0].Label = "Changed";
            Assert.Equal("Child", popup.MenuItemList[0].Label);
        }

        [Fact]
        public void EmbeddedIconDataComesFromTheFileAndGivesTheImage()
        {
            string filename = MainFormHost.TempFile("icon.png");
            MenuItemEntry entry = new MenuItemEntry("Item", "/bin/ls");

            // A real 16 by 16 PNG, so that the embedded data can be turned back into an image.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(16, 16))
            {
                bitmap.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
            }

            // Loading marks the icon as embedded and stores the file's bytes in IconData as text,
            // which StringToByteArray turns back into the same bytes.
            Assert.True(entry.LoadEmbeddedIcon(filename));
            Assert.Equal("(Embedded)", entry.IconFile);
            Assert.Equal(File.ReadAllBytes(filename), MenuItemEntry.StringToByteArray(entry.IconData));
            Assert.Equal(16, entry.GetIconImage().Width);
            Assert.False(entry.LoadEmbeddedIcon(filename + ".missing"));

            // An icon file path that does not exist gives no image.
            entry.IconFile = filename + ".missing";
            Assert.Null(entry.GetIconImage());
        }

        [Fact]
        public void IsValidNeedsClassIdNameItemsAndValidDescendants()
        {
            ShellExtensionConfiguration configuration = MainFormHost.Sample();
            ShellExtensionEntry extension = configuration.ShellExtensionList[0];

            Assert.True(configuration.IsValid(true));
            // An empty configuration is invalid, and so is an entry built from a name alone.
            Assert.False(new ShellExtensionConfiguration().IsValid());
            Assert.False(new ShellExtensionEntry("Tools").IsValid());
            // A placeholder name is invalid even when padded and in another case, and so is an
            // entry with a class id and a name but no menu items.
            Assert.False(new ShellExtensionEntry(" (mandatory) ", Guid.NewGuid()) { MenuItemList = extension.MenuItemList }.IsValid());
            Assert.False(new ShellExtensionEntry("Tools", Guid.NewGuid()).IsValid());

            // A placeholder child deep inside the popup makes the extension invalid; the
            // configuration still passes without the deep flag and fails with it.
            extension.MenuItemList[2].MenuItemList.Add(new MenuItemEntry("(Mandatory)"));
            Assert.False(extension.IsValid());
            Assert.True(configuration.IsValid());
            Assert.False(configuration.IsValid(true));
        }
    }
}
