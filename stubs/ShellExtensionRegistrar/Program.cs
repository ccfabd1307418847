// STAND-IN: the registrar of the native shell extension, which is not part of this project and
// cannot run here. This small console program does the registrar's work on the registry (Mono's
// registry here; MONO_REGISTRY_PATH moves it), writing what ShellExtensionRegistry reads back.
//
//   ShellExtensionRegistrar register FILE      installs the extensions of a configuration file
//   ShellExtensionRegistrar unregister CLASSID removes one installed extension
//
// The exit code is 0 on success, else a system error code.

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using cybero.ShellExtension.Composer;

namespace cybero.ShellExtension.Registrar
{
    internal static class Program
    {
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_INVALID_DATA = 13;
        private const int ERROR_BAD_ARGUMENTS = 160;

        private static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "register")
            {
                return Register(args[1]);
            }

            if (args.Length == 2 && args[0] == "unregister")
            {
                return Unregister(args[1]);
            }

            return ERROR_BAD_ARGUMENTS;
        }

        /// <summary>
        /// The HKLM key whose value names are the installed class IDs, as ShellExtensionRegistry
        /// names it.
        /// </summary>
        private static string InstalledExtensions
        {
            get
            {
                Type registry = typeof(ShellExtensionConfiguration).Assembly.GetType("cybero.ShellExtension.Composer.ShellExtensionRegistry");
                return (string)registry.GetField("INSTALLED_EXTENSIONS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            }
        }

        /// <summary>
        /// A configuration that could not be saved is not registered either; nothing changes then.
        /// </summary>
        private static int Register(string filename)
        {
            ShellExtensionConfiguration configuration;

            if (!File.Exists(filename))
            {
                return ERROR_FILE_NOT_FOUND;
            }

            if (!ShellExtensionConfiguration.LoadFromFile(filename, out configuration) || !configuration.IsValid(true))
            {
                return ERROR_INVALID_DATA;
            }

            using (RegistryKey installed = Registry.LocalMachine.CreateSubKey(InstalledExtensions))
            {
                foreach (ShellExtensionEntry entry in configuration.ShellExtensionList)
                {
                    string key = @"CLSID\" + entry.ClassID.ToString("B");

                    // A class ID registered again loses its old settings first.
                    Registry.ClassesRoot.DeleteSubKeyTree(key, false);

                    using (RegistryKey settings = Registry.ClassesRoot.CreateSubKey(key + @"\Settings"))
                    {
                        settings.SetValue("Name", entry.Name);
                        settings.SetValue("Description", entry.Description ?? "");
                        settings.SetValue("Locations", entry.Locations);
                        WriteMenuItems(settings, entry.MenuItemList);
                    }

                    installed.SetValue(entry.ClassID.ToString("B"), entry.Name);
                }
            }

            return 0;
        }

        /// <summary>
        /// One subkey per item, named by its zero-padded position, with its children under
        /// MenuItemList. IconData is always written, empty when the item has no icon data.
        /// </summary>
        private static void WriteMenuItems(RegistryKey parent, List<MenuItemEntry> items)
        {
            for (int index = 0; index < items.Count; index++)
            {
                MenuItemEntry item = items[index];

                using (RegistryKey key = parent.CreateSubKey(index.ToString("D4")))
                {
                    key.SetValue("Label", item.Label ?? "");
                    key.SetValue("Executable", item.Executable ?? "");
                    key.SetValue("Parameter", item.Parameter ?? "");
                    key.SetValue("HelpString", item.HelpString ?? "");
                    key.SetValue("IconFile", item.IconFile ?? "");
                    key.SetValue("MultiSelect", item.MultiSelect ?? "");
                    key.SetValue("IconData", MenuItemEntry.StringToByteArray(item.IconData ?? ""), RegistryValueKind.Binary);

                    if (item.MenuItemList.Count > 0)
                    {
                        using (RegistryKey children = key.CreateSubKey("MenuItemList"))
                        {
                            WriteMenuItems(children, item.MenuItemList);
                        }
                    }
                }
            }
        }

        private static int Unregister(string classID)
        {
            Guid id;

            if (!Guid.TryParse(classID, out id))
            {
                return ERROR_FILE_NOT_FOUND;
            }

            using (RegistryKey installed = Registry.LocalMachine.OpenSubKey(InstalledExtensions, true))
            {
                if (installed == null || installed.GetValue(id.ToString("B")) == null)
                {
                    return ERROR_FILE_NOT_FOUND;
                }

                installed.DeleteValue(id.ToString("B"));
            }

            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + id.ToString("B"), false);

            return 0;
        }
    }
}
