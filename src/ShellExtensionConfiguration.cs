/*
 * Keeps a set of shell extension entries, plus author, description and last-saved time, as an XML
 * document that the generic Serializer helper loads and saves. LoadFromFile deserializes the file,
 * records its name, and normalizes every menu item tree before it checks validity. SaveToFile
 * stamps LastSaved before writing and restores the old value if the write fails. The file name is
 * not part of the XML: only a successful load or save sets it, and RenewFilename clears it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using cybero.generic;

namespace cybero.ShellExtension.Composer
{
    [XmlRoot("ShellExtensionConfiguration")]
    public class ShellExtensionConfiguration
    {

        /// <summary>
        /// Placeholder written into required fields that are empty. IsEmptyOrMandatory treats it
        /// the same as a blank value, in any letter case and with surrounding spaces.
        /// </summary>
        public const String VALUE_IS_MANDATORY = "(Mandatory)";

        #region Private fields.

        private String filename;

        private String author;

        private String description;

        private DateTime lastSaved;

        private List<ShellExtensionEntry> shellExtensions;

        #endregion

        #region Construction.

        public ShellExtensionConfiguration() 
        {
            this.filename = "";
            // The author defaults to the current Windows user. new DateTime() is
            // DateTime.MinValue, so a configuration that was never saved carries that value.
            this.author = Environment.UserName;
            this.description = "";
            this.lastSaved = new DateTime();
            this.shellExtensions = new List<ShellExtensionEntry>();
        }

        #endregion
        
        #region Public properties.

        [XmlElement("Author")]
        public String Author
        {
            get { return author; }
            set { author = value; }
        }

        [XmlElement("Description")]
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlElement("LastSaved")]
        public DateTime LastSaved
        {
            get { return lastSaved; }
            set { lastSaved = value; }
        }

        [XmlArray("ShellExtensionList")]
        public List<ShellExtensionEntry> ShellExtensionList
        {
            get { return shellExtensions; }
            set { shellExtensions = value; }
        }

        /// <summary>
        /// Kept out of the XML. The private setter means only LoadFromFile, SaveToFile and
        /// RenewFilename change it.
        /// </summary>
        [XmlIgnore]
        public String Filename
        {
            get { return filename; }
            private set { filename = value; }
        }

        [XmlIgnore]
        public String Filepath
        {
            // Resolves Filename against the current working directory. A name that
            // Path.GetFullPath rejects yields an empty string instead of an exception.
            get 
            {
                if (String.IsNullOrEmpty(this.Filename))
                {
                    return "";
                }
                else
                {
                    try
                    {
                        return Path.GetFullPath(this.Filename);
                    }
                    catch
                    {
                        return "";
                    }
                }
            }
        }

        [XmlIgnore]
        public String DefaultFilename
        {
            get { return "brabetia.config.xml"; }
        }

        [XmlIgnore]
        public String DefaultInstallFilename
        {
            get { return "brabetia.install.xml"; }
        }

        [XmlIgnore]
        public String DefaultRemovalFilename
        {
            get { return "brabetia.removal.xml"; }
        }

        [XmlIgnore]
        public String DefaultFilter
        {
            // Filter for file dialogs, written as "description|pattern" pairs.
            get { return "Shell Extension files (*.xml)|*.xml|All files (*.*)|*.*"; }
        }

        #endregion

        #region Public methods.

        /// <summary>
        /// This lighter check only needs a non-empty list. LoadFromFile uses it, so a file whose
        /// entries are incomplete still loads as valid.
        /// </summary>
        public Boolean IsValid()
        {
            return this.IsValid(false);
        }

        public Boolean IsValid(Boolean forSave)
        {
            // For saving, every entry must pass its own IsValid, and the first failure returns
            // false. In both modes an empty list is invalid.
            if (forSave == true)
            {
                foreach (ShellExtensionEntry item in this.ShellExtensionList)
                {
                    if (item.IsValid() == false)
                    {
                        return false;
                    }
                }
                return (this.ShellExtensionList.Count > 0);
            }
            else
            {
                return (this.ShellExtensionList.Count > 0);
            }
        }

        public void RenewFilename()
        {
            // With an empty name, Filepath also returns empty until the next successful save sets
            // a name again.
            this.Filename = "";
        }

        /// <summary>
        /// Returns true for null, whitespace-only, or placeholder text. For example, " (MANDATORY)
        /// " trims and lowercases to "(mandatory)" and matches.
        /// </summary>
        public static Boolean IsEmptyOrMandatory(String value)
        {
            if (value != null)
            {
                String normalize = value.Trim().ToLower();
                return ((normalize.Length == 0) || normalize.Equals(ShellExtensionConfiguration.VALUE_IS_MANDATORY.ToLower()));
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region Public static methods.

        /// <summary>
        /// Returns true only when deserialization succeeds and at least one entry exists. The name
        /// is recorded and the menu trees are adjusted before that check runs.
        /// </summary>
        public static Boolean LoadFromFile(String filename, out ShellExtensionConfiguration extensions)
        {
            if (Serializer.Load<ShellExtensionConfiguration>(filename, out extensions))
            {
                extensions.Filename = filename;
                extensions.AdjustSettingsAfterLoadFromFile();
                return extensions.IsValid();
            }
            else
            {
                return false;
            }
        }

        public static Boolean SaveToFile(String filename, ShellExtensionConfiguration extensions)
        {
            // LastSaved must change before the write so that the XML holds the new time. The old
            // value is kept so a failed write leaves the object as it was.
            DateTime saved = extensions.LastSaved;
            extensions.LastSaved = DateTime.Now;
            if (Serializer.Save<ShellExtensionConfiguration>(filename, extensions))
            {
                // The file name is updated only after a successful write.
                extensions.Filename = filename;
                return true;
            }
            else
            {
                extensions.LastSaved = saved;
                return false;
            }
        }

        #endregion

        #region Private methods.

        /// <summary>
        /// Visits every entry's top-level menu items. The overload below recurses into nested lists
        /// to any depth.
        /// </summary>
        private void AdjustSettingsAfterLoadFromFile()
        {
            foreach (ShellExtensionEntry entry in this.ShellExtensionList)
            {
                this.AdjustSettingsAfterLoadFromFile(entry.MenuItemList);
            }
        }

        private void AdjustSettingsAfterLoadFromFile(List<MenuItemEntry> menuItemList)
        {
            foreach (MenuItemEntry entry in menuItemList)
            {
                // Separators and popups carry no command, so their executable, parameter and
                // multi-select values are cleared. A command item with no executable gets the
                // placeholder instead.
                if (entry.IsSeparator() || entry.IsPopup())
                {
                    entry.Executable = "";
                    entry.Parameter = "";
                    entry.MultiSelect = "";
                }
                else if (String.IsNullOrEmpty(entry.Executable))
                {
                    entry.Executable = ShellExtensionConfiguration.VALUE_IS_MANDATORY;
                }

                // Recursion runs for every item, not only popups, so nested lists under any item
                // are adjusted.
                this.AdjustSettingsAfterLoadFromFile(entry.MenuItemList);
            }
        }

        #endregion

    }
}
