/*
 * Models one shell extension: a class ID, a name, a description, three location flags and a list
 * of menu items. The flags are serialized through the Locations string, built from bracketed
 * tokens. Its setter parses tokens back with a case-insensitive substring search, so the flags
 * survive an XML round trip. IsValid requires a non-empty GUID, a real name and at least one menu
 * item, with every item valid. Clone copies the entry field by field and clones each menu item.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace cybero.ShellExtension.Composer
{
    public class ShellExtensionEntry
    {

        #region Constants.

        /// <summary>
        /// Shown when no flag is set. It contains none of the other tokens, so resolving it clears
        /// all three flags.
        /// </summary>
        public const string LOCATION_VALUE_DEFAULT = "(Default)";

        public const string LOCATION_VALUE_FILES = "(Files)";

        public const string LOCATION_VALUE_FOLDERS = "(Folders)";

        public const string LOCATION_VALUE_DRIVES = "(Drives)";

        #endregion

        #region Private fields.

        private Guid classID;

        private String name;

        private String description;

        private List<MenuItemEntry> menuItems;

        private Boolean locationFiles;

        private Boolean locationFolders;

        private Boolean locationDrives;

        #endregion

        #region Construction.

        public ShellExtensionEntry()
        {
            // new Guid() is Guid.Empty, so a fresh entry fails IsValid until it gets a class ID,
            // either set directly or from AutoClassID.
            this.ClassID = new Guid();
            this.Name = "";
            this.Description = "";
            // Every other constructor chains here first, so the flags are cleared and the list
            // exists before specific fields are assigned.
            this.Locations = ShellExtensionEntry.LOCATION_VALUE_DEFAULT;
            this.MenuItemList = new List<MenuItemEntry>();
        }

        public ShellExtensionEntry(Guid classID)
            : this() 
        {
            this.ClassID = classID;
        }

        public ShellExtensionEntry(String name)
            : this() 
        {
            this.Name = name;
        }

        public ShellExtensionEntry(String name, Guid classID)
            : this() 
        {
            this.Name = name;
            this.ClassID = classID;
        }

        public ShellExtensionEntry(String name, String description)
            : this() 
        {
            this.Name = name;
            this.Description = description;
        }

        public ShellExtensionEntry(String name, String description, Guid classID)
            : this() 
        {
            this.Name = name;
            this.Description = description;
            this.ClassID = classID;
        }

        #endregion

        #region Public properties.

        [XmlElement("ClassID")]
        public Guid ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        [XmlElement("Name")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlElement("Description")]
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Computed, not stored. XmlSerializer reads the getter when saving and calls the setter
        /// when loading.
        /// </summary>
        [XmlElement("Locations")]
        public String Locations
        {
            get { return this.BuildLocations(); }
            set { this.ResolveLocations(value); }
        }

        [XmlArray("MenuItemList")]
        public List<MenuItemEntry> MenuItemList
        {
            get { return menuItems; }
            set { menuItems = value; }
        }

        [XmlIgnore]
        public Boolean LocationFiles
        {
            get { return this.locationFiles; }
            set { this.locationFiles = value; }
        }

        [XmlIgnore]
        public Boolean LocationFolders
        {
            get { return this.locationFolders; }
            set { this.locationFolders = value; }
        }

        [XmlIgnore]
        public Boolean LocationDrives
        {
            get { return this.locationDrives; }
            set { this.locationDrives = value; }
        }

        #endregion

        #region Public methods.

        /// <summary>
        /// Replaces any existing class ID with a new random GUID.
        /// </summary>
        public void AutoClassID() { this.ClassID = Guid.NewGuid(); }

        #endregion

        #region Private methods.

        private String BuildLocations()
        {
            // Tokens are joined in the fixed order files, folders, drives, with no separator. For
            // example, files and drives set gives "(Files)(Drives)".
            String result =
            (
                (this.LocationFiles ? ShellExtensionEntry.LOCATION_VALUE_FILES : "") +
                (this.LocationFolders ? ShellExtensionEntry.LOCATION_VALUE_FOLDERS : "") +
                (this.LocationDrives ? ShellExtensionEntry.LOCATION_VALUE_DRIVES : "")
            );
            if (String.IsNullOrEmpty(result))
            {
                result = ShellExtensionEntry.LOCATION_VALUE_DEFAULT;
            }
            return result;
        }

        /// <summary>
        /// Any text that contains a token sets that flag; order and separators do not matter. For
        /// example, " (drives),(FILES) " sets Files and Drives and clears Folders. Null clears all
        /// three flags.
        /// </summary>
        private void ResolveLocations(String locations)
        {
            if (locations != null)
            {
                String normalized = locations.Trim().ToLower();
                this.LocationFiles = normalized.Contains(ShellExtensionEntry.LOCATION_VALUE_FILES.ToLower());
                this.LocationFolders = normalized.Contains(ShellExtensionEntry.LOCATION_VALUE_FOLDERS.ToLower());
                this.LocationDrives = normalized.Contains(ShellExtensionEntry.LOCATION_VALUE_DRIVES.ToLower());
            }
            else
            {
                this.LocationFiles = false;
                this.LocationFolders = false;
                this.LocationDrives = false;
            }
        }

        #endregion

        #region Public methods.

        /// <summary>
        /// Checks run in order and return false at the first failure.
        /// </summary>
        public Boolean IsValid()
        {
            if (this.ClassID == Guid.Empty)
            {
                return false;
            }

            if (ShellExtensionConfiguration.IsEmptyOrMandatory(this.Name))
            {
                return false;
            }

            foreach (MenuItemEntry item in this.menuItems)
            {
                if (item.IsValid() == false) 
                {
                    return false;
                }
            }

            // An entry with no menu items passes the loop trivially but is still invalid.
            return (this.menuItems.Count > 0);
        }

        public ShellExtensionEntry Clone()
        {
            ShellExtensionEntry clone = new ShellExtensionEntry();
            clone.ClassID = this.ClassID;
            clone.Name = this.Name;
            clone.Description = this.Description; 
            // Copying through the Locations string carries over all three flags.
            clone.Locations = this.Locations; 
            // A new list with cloned items, so adding or removing items on the clone leaves the
            // original's list untouched.
            clone.MenuItemList = new List<MenuItemEntry>();
            foreach (MenuItemEntry item in this.MenuItemList)
            {
                clone.MenuItemList.Add(item.Clone());
            }
            return clone;
        }

        #endregion

    }
}
