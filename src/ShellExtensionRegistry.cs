/*
 * Rebuilds a configuration from shell extensions recorded as installed in the registry. A key
 * under HKEY_LOCAL_MACHINE lists class IDs as value names. For each ID, the extension's details
 * are read from CLSID\{id}\Settings under HKEY_CLASSES_ROOT. Each Settings subkey becomes a menu
 * item, and nested MenuItemList subkeys are read recursively. Every method opens keys inside try,
 * swallows exceptions and closes keys in finally, so failures come back as false, empty or null
 * rather than thrown.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace cybero.ShellExtension.Composer
{
    internal static class ShellExtensionRegistry
    {

        #region Private constants.

        /// <summary>
        /// Each value name under this key is taken as an installed extension's class ID.
        /// </summary>
        private const String INSTALLED_EXTENSIONS = @"SOFTWARE\cybero\brabetia\InstalledExtensions";

        #endregion

        #region Methods.

        /// <summary>
        /// Returns true only when the key opens and holds at least one value. A missing key or an
        /// access error gives false.
        /// </summary>
        public static Boolean HasInstalledExtensions()
        {
            Boolean result = false;

            RegistryKey registry = null;

            try
            {
                registry = Registry.LocalMachine.OpenSubKey(ShellExtensionRegistry.INSTALLED_EXTENSIONS);

                if (registry != null)
                {
                    result = (registry.ValueCount > 0);
                }
            }
            catch
            {
                // Do nothing here.
            }
            finally
            {
                if (registry != null)
                {
                    registry.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Never returns null. If the key is missing or unreadable, the configuration has an empty
        /// list.
        /// </summary>
        public static ShellExtensionConfiguration RegistryImport()
        {
            ShellExtensionConfiguration result = new ShellExtensionConfiguration();

            RegistryKey registry = null;

            try
            {
                // This opened key only confirms the key exists. GetInstalledExtensions opens it
                // again to read the names.
                registry = Registry.LocalMachine.OpenSubKey(ShellExtensionRegistry.INSTALLED_EXTENSIONS);

                if (registry != null)
                {
                    foreach (String value in ShellExtensionRegistry.GetInstalledExtensions())
                    {
                        // A value name that is not a GUID throws FormatException. The catch below
                        // then ends the loop, keeping the entries already added.
                        Guid classID = new Guid(value);

                        if (classID != Guid.Empty)
                        {
                            ShellExtensionEntry entry = ShellExtensionRegistry.RegistryImport(classID);

                            // Extensions without a Settings key come back as null and are left
                            // out.
                            if (entry != null)
                            {
                                result.ShellExtensionList.Add(entry);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Do nothing here.
            }
            finally
            {
                if (registry != null)
                {
                    registry.Close();
                }
            }

            return result;
        }

        private static ShellExtensionEntry RegistryImport(Guid classID)
        {
            ShellExtensionEntry result = null;

            RegistryKey registry = null;

            try
            {
                // Format "B" gives the braced form, such as "{xxxxxxxx-xxxx-...}", used in CLSID
                // key names.
                registry = Registry.ClassesRoot.OpenSubKey(String.Format(@"CLSID\{0}\Settings", classID.ToString("B")));

                if (registry != null)
                {
                    result = new ShellExtensionEntry();

                    // GetValue returns null for a missing value, and "as String" also gives null
                    // for a non-string value. A null Locations clears all flags.
                    result.Name = registry.GetValue("Name") as String;
                    result.Description = registry.GetValue("Description") as String;
                    result.Locations = registry.GetValue("Locations") as String;
                    // The class ID comes from the argument, not from a registry value.
                    result.ClassID = classID;

                    // Each subkey of Settings is one top-level menu item; unreadable ones are
                    // skipped. Subkeys are named by position, and not every registry lists them
                    // in name order.
                    foreach (String value in registry.GetSubKeyNames().OrderBy(key => key, StringComparer.Ordinal))
                    {
                        MenuItemEntry item = ShellExtensionRegistry.RegistryImport(registry, value);

                        if (item != null)
                        {
                            result.MenuItemList.Add(item);
                        }
                    }
                }
            }
            catch
            {
                // Do nothing here.
            }
            finally
            {
                if (registry != null)
                {
                    registry.Close();
                }
            }

            // The catch does not reset the result, so an error after the key opens returns a
            // partly filled entry.
            return result;
        }

        /// <summary>
        /// Reads the item stored in subkey name of parent: children first, then its own values. Any
        /// exception discards the whole item and its children, while the caller goes on with the
        /// sibling items.
        /// </summary>
        private static MenuItemEntry RegistryImport(RegistryKey parent, String name)
        {
            MenuItemEntry result = null;

            RegistryKey registry = null;
            RegistryKey registryChild = null;

            try
            {
                registry = parent.OpenSubKey(name);

                if (registry != null)
                {

                    result = new MenuItemEntry();

                    // Nested items live under a MenuItemList subkey. This method calls itself on
                    // it, so nesting can go to any depth.
                    registryChild = registry.OpenSubKey("MenuItemList");

                    if (registryChild != null)
                    {
                        // Ordinal order compares character codes, so "10" sorts before "2".
                        foreach (String value in registryChild.GetSubKeyNames().OrderBy(key => key, StringComparer.Ordinal))
                        {
                            MenuItemEntry entry = ShellExtensionRegistry.RegistryImport(registryChild, value);

                            if (entry != null)
                            {
                                result.MenuItemList.Add(entry);
                            }
                        }
                    }

                    result.Label = registry.GetValue("Label") as String;
                    result.Executable = registry.GetValue("Executable") as String;
                    result.Parameter = registry.GetValue("Parameter") as String;
                    result.HelpString = registry.GetValue("HelpString") as String;
                    result.IconFile = registry.GetValue("IconFile") as String;
                    // IconData is stored as binary and kept in the entry as a string. An empty value
                    // is not kept by every registry, so a missing one reads as empty.
                    result.IconData = MenuItemEntry.ByteArrayToString(registry.GetValue("IconData", new Byte[0]) as Byte[]);
                    result.MultiSelect = registry.GetValue("MultiSelect") as String;
                }
            }
            catch
            {
                // Returning null makes the caller skip this item instead of adding one that is
                // half read.
                result = null;
            }
            finally
            {
                // The child key is closed before its parent. Both are null-checked because an
                // exception may come before either is opened.
                if (registryChild != null)
                {
                    registryChild.Close();
                }

                if (registry != null)
                {
                    registry.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Never returns null. A missing key or a read error gives an empty array.
        /// </summary>
        private static String[] GetInstalledExtensions()
        {
            String[] result = null;
            
            RegistryKey registry = null;

            try
            {
                registry = Registry.LocalMachine.OpenSubKey(ShellExtensionRegistry.INSTALLED_EXTENSIONS);

                if (registry != null)
                {
                    result = registry.GetValueNames().Clone() as String[];
                }
            }
            catch
            {
                // Do nothing here.
            }
            finally
            {
                if (registry != null)
                {
                    registry.Close();
                }
            }

            if (result == null)
            {
                return new String[] { };
            }
            else
            {
                return result;
            }
        }

        #endregion

    }
}
