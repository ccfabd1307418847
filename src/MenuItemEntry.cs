/*
 * Models one context-menu entry as an XML-serializable tree: each entry holds a label, a command,
 * parameters, help text, an icon and a multi-select flag, plus its own child list, which makes it
 * a popup when non-empty. The property setters normalize input: separators blank most fields,
 * popups blank command-related ones, nulls become empty strings and recognized marker values are
 * given canonical casing. Because the setters consult IsSeparator and IsPopup, the order of
 * assignment matters: Label and MenuItemList must be set before the other fields, as Clone does.
 * An icon is a file path, the default resource, or file bytes stored as hex in IconData.
 */
namespace cybero.ShellExtension.Composer
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Xml.Serialization;

	using Properties;

	public class MenuItemEntry
	{

		public MenuItemEntry()
		{
			// Label must be set first: with the separator label, the later setters return before
			// calling IsPopup, which would otherwise dereference MenuItemList while it is still
			// null. MultiSelect therefore ends up "" here, which IsMultiSelect reads as true.
			this.Label = LABEL_VALUE_SEPARATOR;
			this.Executable = "";
			this.Parameter = "";
			this.HelpString = "";
			this.IconFile = "";
			this.IconData = "";
			this.MultiSelect = true.ToString();
			this.MenuItemList = new List<MenuItemEntry>();
		}

		public MenuItemEntry(string value) : this()
		{
			// If value is the separator label, the Executable assignment below is stored as "".
			this.Label = value;
			this.Executable = value;
		}

		public MenuItemEntry(string label, string executable) : this()
		{
			this.Label = label;
			this.Executable = executable;
		}

		public MenuItemEntry(string label, string executable, string parameter) : this(label, executable)
		{
			this.Parameter = parameter;
		}

		public const string LABEL_VALUE_SEPARATOR = "(Separator)";

		private string label;

		[XmlElement("Label")]
		public string Label
		{
			get { return this.label; }
			set
			{
				this.label = value;
			}
		}

		private string executable;

		[XmlElement("Executable")]
		public string Executable
		{
			get { return this.executable; }
			set
			{
				// Separators and popups run no command, so any value is dropped.
				if (this.IsSeparator() == true)
				{
					this.executable = "";
					return;
				}

				if (this.IsPopup() == true)
				{
					this.executable = "";
					return;
				}

				if (value != null)
				{
					this.executable = value.Trim();

					string filename = "";

					try
					{
						// If GetFileName throws, filename stays empty and the value becomes the
						// mandatory marker below.
						filename = Path.GetFileName(this.executable.ToLower());
					}
					catch { }

					// A value with no file-name part, such as "" or "C:\tools\", is replaced by
					// the mandatory marker, which IsValid rejects.
					if (String.IsNullOrEmpty(filename) == true || filename.Equals(ShellExtensionConfiguration.VALUE_IS_MANDATORY.ToLower()) == true)
					{
						this.executable = ShellExtensionConfiguration.VALUE_IS_MANDATORY;
					}
				}
				else
				{
					this.executable = "";
				}
			}
		}

		private string parameter;

		[XmlElement("Parameter")]
		public string Parameter
		{
			get { return this.parameter; }
			set
			{
				if (this.IsSeparator() == true)
				{
					this.parameter = "";
					return;
				}

				if (this.IsPopup() == true)
				{
					this.parameter = "";
					return;
				}

				// Unlike the other text fields, the parameter is not trimmed.
				this.parameter = value != null ? value : "";
			}
		}

		private string helpString;

		[XmlElement("HelpString")]
		public string HelpString
		{
			get { return this.helpString; }
			set
			{
				if (this.IsSeparator() == true)
				{
					this.helpString = "";
					return;
				}

				// Help text is kept for popups and cleared only for separators.
				this.helpString = value != null ? value : "";
			}
		}

		public const string ICONFILE_VALUE_DEFAULT = "(Default)";
		public const string ICONFILE_VALUE_EMBEDDED = "(Embedded)";

		private string iconFile;

		[XmlElement("IconFile")]
		public string IconFile
		{
			get { return this.iconFile; }
			set
			{
				if (this.IsSeparator() == true)
				{
					this.iconFile = "";
					return;
				}

				if (value != null)
				{
					this.iconFile = value.Trim();

					string filename = "";

					try
					{
						filename = Path.GetFileName(this.iconFile.ToLower());
					}
					catch { }

					// Only the file-name part is compared, so "C:\x\(default)" is stored as
					// "(Default)". Other paths are kept trimmed as given.
					if (String.IsNullOrEmpty(filename) == true)
					{
						this.iconFile = "";
					}
					else if (filename.Equals(ICONFILE_VALUE_DEFAULT.ToLower()) == true)
					{
						this.iconFile = ICONFILE_VALUE_DEFAULT;
					}
					else if (filename.Equals(ICONFILE_VALUE_EMBEDDED.ToLower()) == true)
					{
						this.iconFile = ICONFILE_VALUE_EMBEDDED;
					}
				}
				else
				{
					this.iconFile = "";
				}
			}
		}

		private string iconData;

		[XmlElement("IconData")]
		public string IconData
		{
			get { return this.iconData; }
			set
			{
				// No separator or popup check here, so raw icon data survives on any entry.
				if (value != null)
				{
					this.iconData = value;
				}
				else
				{
					this.iconData = "";
				}
			}
		}

		private string multiSelect;

		[XmlElement("MultiSelect")]
		public string MultiSelect
		{
			get { return this.multiSelect; }
			set
			{
				if (this.IsSeparator() == true)
				{
					this.multiSelect = "";
					return;
				}

				if (this.IsPopup() == true)
				{
					this.multiSelect = "";
					return;
				}

				if (value != null)
				{
					this.multiSelect = value.Trim();
				}
				else
				{
					this.multiSelect = "";
				}
			}
		}

		private List<MenuItemEntry> menuItems;

		[XmlArray("MenuItemList")]
		public List<MenuItemEntry> MenuItemList
		{
			get { return this.menuItems; }
			set { this.menuItems = value; }
		}

		/// <summary>
		/// Checks the whole subtree recursively: a label that is empty or the mandatory marker
		/// fails, and so does a plain command entry whose Executable is empty or the marker.
		/// </summary>
		public bool IsValid()
		{
			if (ShellExtensionConfiguration.IsEmptyOrMandatory(this.Label) == true)
			{
				return false;
			}

			if (this.IsSeparator() == false && this.IsPopup() == false && ShellExtensionConfiguration.IsEmptyOrMandatory(this.Executable) == true)
			{
				return false;
			}

			foreach (MenuItemEntry entry in this.menuItems)
			{
				if (entry.IsValid() == false)
				{
					return false;
				}
			}

			return true;
		}

		public bool IsSeparator()
		{
			return IsSeparator(this.Label);
		}

		public bool IsPopup()
		{
			// Any child at all turns the entry into a popup.
			return this.MenuItemList.Count > 0;
		}

		public bool IsNoIcon()
		{
			return String.IsNullOrEmpty(this.IconFile);
		}

		public bool IsDefaultIcon()
		{
			return IsDefaultIcon(this.IconFile);
		}

		public bool IsEmbeddedIcon()
		{
			return IsEmbeddedIcon(this.IconFile);
		}

		public bool IsMultiSelect()
		{
			// An empty value, and any text Convert.ToBoolean rejects (e.g. "yes"), counts as
			// multi-select.
			if (String.IsNullOrEmpty(this.MultiSelect) == true)
			{
				return true;
			}

			try
			{
				return Convert.ToBoolean(this.MultiSelect);
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// Reads the whole file, hex-encodes it into IconData and switches IconFile to the embedded
		/// marker. It returns false for an empty file or on any exception, leaving both fields
		/// unchanged. The backing fields are written directly, so the setters' rules don't apply.
		/// </summary>
		public bool LoadEmbeddedIcon(String filename)
		{
			bool result = false;
			FileStream stream = null;

			try
			{
				stream = File.Open(filename, FileMode.Open, FileAccess.Read);

				if (stream != null)
				{
					byte[] data = new byte[stream.Length];

					if (stream.Read(data, 0, (int)stream.Length) != 0)
					{
						this.iconData = ByteArrayToString(data);
						this.iconFile = ICONFILE_VALUE_EMBEDDED;
						result = true;
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (stream != null)
				{
					stream.Close();
				}
			}

			return result;
		}

		public Image GetIconImage()
		{
			FileStream filestream = null;
			MemoryStream memstream = null;

			try
			{
				// The checks run in order: no icon, then the default resource, then embedded data,
				// and only then is IconFile opened as a path. Any exception yields null.
				if (this.IsNoIcon() == true)
				{
					return null;
				}

				if (this.IsDefaultIcon() == true)
				{
					return Resources.deficon;
				}

				if (this.IsEmbeddedIcon() == true)
				{
					// GDI+ needs the source stream for the image's lifetime, so a copy is returned
					// and the stream can be closed in finally.
					memstream = new MemoryStream(StringToByteArray(this.iconData));

					using (Image image = Image.FromStream(memstream))
					{
						return new Bitmap(image);
					}
				}

				// The Bitmap copy returned below lets the file stream be closed in finally.
				filestream = File.Open(this.IconFile, FileMode.Open, FileAccess.Read);

				if (filestream != null)
				{
					using (Image image = Image.FromStream(filestream))
					{
						return new Bitmap(image);
					}
				}

				return null;
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				if (filestream != null)
				{
					filestream.Close();
				}

				if (memstream != null)
				{
					memstream.Close();
				}
			}
		}

		/// <summary>
		/// Children are copied first so that IsPopup is already correct when Executable, Parameter
		/// and MultiSelect are assigned, and each child is cloned recursively, so the copy shares
		/// no entries.
		/// </summary>
		public MenuItemEntry Clone()
		{
			MenuItemEntry result = new MenuItemEntry();

			result.MenuItemList = new List<MenuItemEntry>();

			foreach (MenuItemEntry menuitem in this.MenuItemList)
			{
				result.MenuItemList.Add(menuitem.Clone());
			}

			result.Label = this.Label;
			result.Executable = this.Executable;
			result.Parameter = this.Parameter;
			result.HelpString = this.HelpString;
			result.IconFile = this.IconFile;
			result.IconData = this.IconData;
			result.MultiSelect = this.MultiSelect;

			return result;
		}

		public static bool IsSeparator(string value)
		{
			if (String.IsNullOrEmpty(value) == true)
			{
				return false;
			}

			// Matching is trimmed and case-insensitive, so " (separator) " counts; null or ""
			// never does.
			return (value.Trim().ToLower().Equals(LABEL_VALUE_SEPARATOR.ToLower()) == true);
		}

		public static bool IsDefaultIcon(string value)
		{
			if (String.IsNullOrEmpty(value) == true)
			{
				return false;
			}

			return (value.Trim().ToLower().Equals(ICONFILE_VALUE_DEFAULT.ToLower()) == true);
		}

		public static bool IsEmbeddedIcon(string value)
		{
			if (String.IsNullOrEmpty(value) == true)
			{
				return false;
			}

			return (value.Trim().ToLower().Equals(ICONFILE_VALUE_EMBEDDED.ToLower()) == true);
		}

		public static string ByteArrayToString(byte[] input)
		{
			// Each byte becomes two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0AFF".
			StringBuilder result = new StringBuilder(input.Length * 2);

			foreach (byte value in input)
			{
				result.AppendFormat("{0:X2}", value);
			}

			return result.ToString();
		}

		public static byte[] StringToByteArray(string input)
		{
			// This is the inverse of ByteArrayToString: "0AFF" gives {0x0A, 0xFF}. The input must
			// have even length, because for odd length the final Substring call throws.
			byte[] result = new byte[input.Length / 2];

			for (int i = 0; i < input.Length; i += 2)
			{
				result[i / 2] = Convert.ToByte(input.Substring(i, 2), 16);
			}

			return result;
		}

	}

}
