/*
 * Tests registration into the redirected registry. ShellExtensionInvoker registers a saved file or
 * unregisters a class id, and ShellExtensionRegistry reports and imports what is installed; the
 * window and UnregisterDialog do the same through their controls. All tests share one registry
 * folder, and each test removes whatever it registered, so the next one can expect nothing
 * installed.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace cybero.ShellExtension.Composer.Tests
{
    public class RegistryTests
    {
        /// <summary>
        /// Adds a second extension whose item sets every field, so that each field can be checked
        /// after the registry round trip.
        /// </summary>
        private static ShellExtensionConfiguration TwoExtensions()
        {
            ShellExtensionConfiguration configuration = MainFormHost.Sample();
            ShellExtensionEntry second = new ShellExtensionEntry("Viewer", "", Guid.NewGuid()) { LocationFolders = true };
            MenuItemEntry item = new MenuItemEntry("View", "/usr/bin/view", "%1") { HelpString = "Shows it", IconFile = "(Embedded)", IconData = "0A0BFF", MultiSelect = "False" };

            second.MenuItemList.Add(item);
            configuration.ShellExtensionList.Add(second);

            return configuration;
        }

        [Fact]
        public void RegisteredConfigurationComesBackFromImportAndUnregisterRemovesIt()
        {
            string filename = MainFormHost.TempFile("register.xml");
            ShellExtensionConfiguration configuration = TwoExtensions();
            Guid first = configuration.ShellExtensionList[0].ClassID;
            Guid second = configuration.ShellExtensionList[1].ClassID;

            Assert.True(ShellExtensionConfiguration.SaveToFile(filename, configuration));
            Assert.True(ShellExtensionInvoker.Register(filename));
            Assert.True(ShellExtensionRegistry.HasInstalledExtensions());

            // The import order is not relied on; entries are picked by class id.
            ShellExtensionConfiguration imported = ShellExtensionRegistry.RegistryImport();
            ShellExtensionEntry tools = imported.ShellExtensionList.Single(entry => entry.ClassID == first);
            ShellExtensionEntry viewer = imported.ShellExtensionList.Single(entry => entry.ClassID == second);
            MenuItemEntry view = viewer.MenuItemList.Single();

            Assert.Equal(2, imported.ShellExtensionList.Count);
            Assert.Equal(new[] { "Tools", "Developer tools", "(Files)" }, new[] { tools.Name, tools.Description, tools.Locations });
            // The separator comes back with its "(Separator)" label, and the popup keeps its
            // nested child.
            Assert.Equal(new[] { "Edit", "(Separator)", "More" }, tools.MenuItemList.Select(item => item.Label));
            Assert.Equal(new[] { "Hash", "/opt/tools/hash", "%1" }, tools.MenuItemList[2].MenuItemList.Select(item => new[] { item.Label, item.Executable, item.Parameter }).Single());
            // Every field of the fully set item, including the embedded icon data and
            // multi-select, comes back unchanged.
            Assert.Equal(new[] { "(Folders)", "View", "/usr/bin/view", "%1", "Shows it", "(Embedded)", "0A0BFF", "False" }, new[] { viewer.Locations, view.Label, view.Executable, view.Parameter, view.HelpString, view.IconFile, view.IconData, view.MultiSelect });

            // Removing one extension leaves the other installed.
            Assert.True(ShellExtensionInvoker.Unregister(first.ToString()));
            Assert.Equal(second, ShellExtensionRegistry.RegistryImport().ShellExtensionList.Single().ClassID);
            // Removing the same id a second time fails, and LastError then reports 2.
            Assert.False(ShellExtensionInvoker.Unregister(first.ToString()));
            Assert.Equal(2, ShellExtensionInvoker.LastError());

            // The braced "B" form of the class id is accepted too; removing the last extension
            // leaves nothing installed.
            Assert.True(ShellExtensionInvoker.Unregister(second.ToString("B")));
            Assert.False(ShellExtensionRegistry.HasInstalledExtensions());
        }

        [Fact]
        public void RegistrarRefusesMissingAndInvalidFiles()
        {
            string filename = MainFormHost.TempFile("invalid.xml");
            ShellExtensionConfiguration configuration = MainFormHost.Sample();

            // A placeholder name makes the file invalid, though it still saves.
            configuration.ShellExtensionList[0].Name = "(Mandatory)";
            Assert.True(ShellExtensionConfiguration.SaveToFile(filename, configuration));

            // A missing file and an invalid file each fail with their own LastError code, and
            // neither installs anything.
            Assert.False(ShellExtensionInvoker.Register(filename + ".missing"));
            Assert.Equal(2, ShellExtensionInvoker.LastError());
            Assert.False(ShellExtensionInvoker.Register(filename));
            Assert.Equal(13, ShellExtensionInvoker.LastError());
            Assert.False(ShellExtensionRegistry.HasInstalledExtensions());
        }

        [Fact]
        public void RegisterImportAndUnregisterFromTheWindow()
        {
            using (MainFormHost host = new MainFormHost())
            {
                host.Load(TwoExtensions(), "window.xml");
                // Import stays disabled while nothing is installed.
                Assert.False(host.Get<ToolStripItem>("tbButtonImport").Enabled);

                // Registering enables both Import and Unregister.
                host.Click("tbButtonRegister");
                Assert.True(host.Get<ToolStripItem>("tbButtonImport").Enabled);
                Assert.True(host.Get<ToolStripItem>("tbButtonUnregister").Enabled);

                // Import replaces the form's data with both installed extensions; the result has
                // no file name and counts as unsaved.
                host.Click("tbButtonImport");
                Assert.Equal(2, host.Get<ComboBox>("cmbClassID").Items.Count);
                Assert.Equal("", host.Form.ShellExtensions.Filename);
                Assert.True(Program.ApplicationDirty);

                // The dialog is shown modelessly here, so its controls can be driven directly.
                using (UnregisterDialog dialog = new UnregisterDialog())
                {
                    dialog.Show();
                    ComboBox classID = MainFormHost.Get<ComboBox>(dialog, "cmbClassID");
                    Assert.Equal(2, classID.Items.Count);
                    // Both lists are sorted before comparing, because the order in the dialog is
                    // not relied on.
                    Assert.Equal(host.Form.ShellExtensions.ShellExtensionList.Select(entry => entry.ClassID.ToString()).OrderBy(id => id), classID.Items.Cast<object>().Select(item => item.ToString()).OrderBy(id => id));

                    // With the checkbox clear, Remove uninstalls only the selected extension.
                    MainFormHost.Get<Button>(dialog, "btnRemove").PerformClick();
                    Assert.Single(classID.Items);
                    // The remaining item wraps its ShellExtensionEntry in a Value property, read
                    // here by reflection; the entry's name is shown in the dialog's name box.
                    Assert.Equal(((ShellExtensionEntry)classID.Items[0].GetType().GetProperty("Value").GetValue(classID.Items[0])).Name, MainFormHost.Get<TextBox>(dialog, "txtName").Text);

                    // With uninstall-all checked, Remove clears every remaining extension and then
                    // disables itself.
                    MainFormHost.Get<CheckBox>(dialog, "chkUninstallAll").Checked = true;
                    MainFormHost.Get<Button>(dialog, "btnRemove").PerformClick();
                    Assert.Empty(classID.Items);
                    Assert.False(MainFormHost.Get<Button>(dialog, "btnRemove").Enabled);
                }

                Assert.False(ShellExtensionRegistry.HasInstalledExtensions());
            }
        }
    }
}
