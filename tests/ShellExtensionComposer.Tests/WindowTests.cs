/*
 * xUnit tests that drive the main form through MainFormHost. The first sets window size, location,
 * toolbar style and list column layout, closes the form, and expects a fresh form to come back
 * with the same values. The second toggles columns from the list's context menu and checks that
 * cells stay under their headers, and that the list shows no rows while every column is hidden.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace cybero.ShellExtension.Composer.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Returns column names in collection order, not display order, so a DisplayIndex change
        /// doesn't show up here.
        /// </summary>
        private static string[] Keys(ListView list)
        {
            return list.Columns.Cast<ColumnHeader>().Select(column => column.Name).ToArray();
        }

        [Fact]
        public void WhatTheWindowStoresOnCloseComesBackAtTheNextStart()
        {
            using (MainFormHost host = new MainFormHost())
            {
                MenuItemListView list = host.Get<MenuItemListView>("lstMenuItems");

                host.Form.Size = new Size(700, 520);
                host.Form.Location = new Point(30, 40);
                // The assert on ToolbarDisplayStyle below expects this click to leave the toolbar
                // image-only.
                host.Click("tbContextShowText");
                ((ToolStripMenuItem)list.ContextMenuStrip.Items["type"]).PerformClick();
                // Only moves the icon column visually; Keys still lists it last.
                list.Columns["icon"].DisplayIndex = 0;
                list.Columns["label"].Width = 77;
                host.Form.Close();
            }

            // Resets the in-memory window settings, so the asserts below only pass if the first
            // form's values were stored and read back.
            ApplicationSettings.Instance.MainWindow = new ApplicationSettings.MainWindowSettings();

            using (MainFormHost host = new MainFormHost())
            {
                MenuItemListView list = host.Get<MenuItemListView>("lstMenuItems");

                Assert.Equal(new Size(700, 520), host.Form.Size);
                Assert.Equal(new Point(30, 40), host.Form.Location);
                Assert.Equal(ToolStripItemDisplayStyle.Image, host.Form.ToolbarDisplayStyle);
                // "type" is missing because its menu item was unchecked before closing.
                Assert.Equal(new[] { "label", "help", "executable", "parameter", "icon" }, Keys(list));
                Assert.Equal(0, list.Columns["icon"].DisplayIndex);
                Assert.Equal(77, list.Columns["label"].Width);
                Assert.False(((ToolStripMenuItem)list.ContextMenuStrip.Items["type"]).Checked);
            }

            // Removes the stored settings so later tests start from defaults.
            System.IO.File.Delete(ApplicationSettings.Filename);
        }

        [Fact]
        public void HidingColumnsThroughTheListMenuKeepsRowsUnderTheirHeaders()
        {
            using (MainFormHost host = new MainFormHost())
            {
                MenuItemListView list = host.Get<MenuItemListView>("lstMenuItems");
                list.HeaderSettings = null;
                host.Load(MainFormHost.Sample(), "columns.xml");

                ((ToolStripMenuItem)list.ContextMenuStrip.Items["type"]).PerformClick();
                ((ToolStripMenuItem)list.ContextMenuStrip.Items["help"]).PerformClick();

                Assert.Equal(new[] { "label", "executable", "parameter", "icon" }, Keys(list));
                // Each cell is found through its header's index, so after "type" and "help" are
                // hidden, "label" sits at index 0.
                Assert.Equal(new[] { "Edit", "edit (/opt/tools)", "\"%1\"" }, new[] { "label", "executable", "parameter" }.Select(key => list.Items[0].SubItems[list.Columns.IndexOfKey(key)].Text));
                Assert.Equal("More", list.Items[2].SubItems[list.Columns.IndexOfKey("label")].Text);

                foreach (string key in Keys(list))
                {
                    ((ToolStripMenuItem)list.ContextMenuStrip.Items[key]).PerformClick();
                }

                // With every column hidden, the list reports it can't display data and holds no
                // rows.
                Assert.False(list.CanDisplayData);
                Assert.Empty(list.Items);

                ((ToolStripMenuItem)list.ContextMenuStrip.Items["type"]).PerformClick();
                // Showing "type" again rebuilds all three rows, with that column now the only one
                // at index 0.
                Assert.Equal(new[] { "(Item)", "(Item)", "(Popup)" }, list.Items.Cast<ListViewItem>().Select(row => row.SubItems[0].Text));
                list.HeaderSettings = null;
            }
        }
    }
}
