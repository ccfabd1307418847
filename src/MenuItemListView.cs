using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// The shown columns of a MenuItemListView with their widths and display order, as the
    /// settings file keeps them.
    /// </summary>
    public class ListHeader
    {
        public class Column
        {
            [XmlAttribute]
            public string Key;

            [XmlAttribute]
            public int Width;

            [XmlAttribute]
            public int DisplayIndex;
        }

        public List<Column> Columns = new List<Column>();
    }

    /// <summary>
    /// Lists menu items in up to six columns. The user shows and hides columns through the list's
    /// context menu; a hidden column is removed from Columns, so its key is not found there.
    /// </summary>
    public class MenuItemListView : ListView
    {
        private static readonly string[] COLUMN_KEYS = { "type", "label", "help", "executable", "parameter", "icon" };
        private static readonly string[] COLUMN_TEXTS = { "Type", "Label", "Help Text", "Command", "Parameter", "Icon" };
        private static readonly int[] COLUMN_WIDTHS = { 60, 120, 150, 150, 100, 100 };

        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// Raised when the shown columns change, so the owner can refill the rows.
        /// </summary>
        public event EventHandler UpdateListItems;

        public MenuItemListView()
        {
            this.ContextMenuStrip = new ContextMenuStrip();

            for (int index = 0; index < COLUMN_KEYS.Length; index++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(COLUMN_TEXTS[index]) { Name = COLUMN_KEYS[index], CheckOnClick = true };
                item.Click += this.ColumnMenu_Click;
                this.ContextMenuStrip.Items.Add(item);
            }

            this.HeaderSettings = null;
        }

        /// <summary>
        /// The number of possible columns, which is the number of sub-items a row needs.
        /// </summary>
        public int ItemMaximumCount
        {
            get
            {
                return COLUMN_KEYS.Length;
            }
        }

        public bool CanDisplayData
        {
            get
            {
                return this.Columns.Count > 0;
            }
        }

        /// <summary>
        /// The shown columns in column order. Null shows all columns at their default widths.
        /// </summary>
        public ListHeader HeaderSettings
        {
            get
            {
                ListHeader header = new ListHeader();

                foreach (ColumnHeader column in this.Columns)
                {
                    header.Columns.Add(new ListHeader.Column { Key = column.Name, Width = column.Width, DisplayIndex = column.DisplayIndex });
                }

                return header;
            }
            set
            {
                this.Columns.Clear();

                if (value == null)
                {
                    for (int index = 0; index < COLUMN_KEYS.Length; index++)
                    {
                        this.Columns.Add(COLUMN_KEYS[index], COLUMN_TEXTS[index], COLUMN_WIDTHS[index]);
                    }
                }
                else
                {
                    foreach (ListHeader.Column column in value.Columns)
                    {
                        int index = Array.IndexOf(COLUMN_KEYS, column.Key);

                        if (index != -1 && !this.Columns.ContainsKey(column.Key))
                        {
                            this.Columns.Add(COLUMN_KEYS[index], COLUMN_TEXTS[index], column.Width);
                        }
                    }

                    // Placed from the leftmost on, so a placed column is not moved by the next.
                    List<ListHeader.Column> order = new List<ListHeader.Column>(value.Columns);
                    order.Sort((x, y) => x.DisplayIndex.CompareTo(y.DisplayIndex));

                    for (int position = 0; position < order.Count; position++)
                    {
                        if (this.Columns.ContainsKey(order[position].Key) && position < this.Columns.Count)
                        {
                            this.Columns[order[position].Key].DisplayIndex = position;
                        }
                    }
                }

                this.OnColumnsChanged();
            }
        }

        /// <summary>
        /// Ctrl+Up and Ctrl+Down go to KeyDown as input keys, so the owner can move rows with
        /// them, instead of first being taken to move the selection.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            Keys key = (Keys)msg.WParam.ToInt32() & Keys.KeyCode;

            if (msg.Msg == WM_KEYDOWN && Control.ModifierKeys == Keys.Control && (key == Keys.Up || key == Keys.Down))
            {
                return false;
            }

            return base.PreProcessMessage(ref msg);
        }

        private void ColumnMenu_Click(object sender, EventArgs args)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            int index = Array.IndexOf(COLUMN_KEYS, item.Name);

            if (item.Checked)
            {
                this.Columns.Add(COLUMN_KEYS[index], COLUMN_TEXTS[index], COLUMN_WIDTHS[index]);
            }
            else
            {
                this.Columns.RemoveByKey(item.Name);
            }

            this.OnColumnsChanged();
        }

        private void OnColumnsChanged()
        {
            foreach (ToolStripMenuItem item in this.ContextMenuStrip.Items)
            {
                item.Checked = this.Columns.ContainsKey(item.Name);
            }

            if (this.UpdateListItems != null)
            {
                this.UpdateListItems(this, EventArgs.Empty);
            }
        }
    }
}
