/*
 * Opens a real MainForm and drives it through reflection on its private fields, its private
 * methods and its ShellExtensions property. The static constructor points the registry and
 * configuration locations into a temporary folder for this run before anything else in the class
 * is used. A test queues replies with Answer or WhenShown before the click that opens a modal
 * dialog, and acts with Load, Click or Call. Dispose clears the static event handlers and the
 * dirty flag so the next host starts fresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cybero.ShellExtension.Composer.Tests
{
    /// <summary>
    /// Opens a MainForm as the program does, on a registry and a settings folder of the tests'
    /// own, and reaches its controls and handlers.
    /// </summary>
    public sealed class MainFormHost : IDisposable
    {
        /// <summary>
        /// One folder per test run, named by a fresh GUID written without dashes, so files and
        /// registry data never collide with those of other runs.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "composer-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before the first use of any member of this class, so tests that only call TempFile
        /// or Sample still get the redirected registry and configuration paths.
        /// </summary>
        static MainFormHost()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
        }

        public MainFormHost()
        {
            this.Form = new MainForm();
            this.Form.Show();
            // Lets the show and load messages be processed so the controls hold their start state
            // before a test reads them.
            Application.DoEvents();
        }

        public MainForm Form { get; private set; }

        public static string TempFile(string name)
        {
            Directory.CreateDirectory(Folder);
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Reads a private instance field by name; with a wrong name GetField returns null and the
        /// call throws NullReferenceException.
        /// </summary>
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public T Get<T>(string field)
        {
            return Get<T>(this.Form, field);
        }

        /// <summary>
        /// Invokes a private handler directly, for events such as key presses that cannot be
        /// performed through a control.
        /// </summary>
        public object Call(string method, params object[] args)
        {
            return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.Form, args);
        }

        public void Click(string field)
        {
            object control = typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.Form);

            // ToolStripSplitButton is checked first because it is also a ToolStripItem, and
            // PerformButtonClick fires its button part rather than its dropdown. Any other control
            // must be a Button, or the cast throws.
            if (control is ToolStripSplitButton)
            {
                ((ToolStripSplitButton)control).PerformButtonClick();
            }
            else if (control is ToolStripItem)
            {
                ((ToolStripItem)control).PerformClick();
            }
            else
            {
                ((Button)control).PerformClick();
            }

            // Processes the messages raised by the click so the form's state updates before the
            // test goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// Puts a configuration into the form as the load handler does after its file dialog.
        /// </summary>
        public void Load(ShellExtensionConfiguration configuration, string name)
        {
            // Saving and then loading gives a configuration whose Filename points at the file, as
            // one read from disk would have.
            string filename = TempFile(name);
            ShellExtensionConfiguration loaded;

            Assert.True(ShellExtensionConfiguration.SaveToFile(filename, configuration));
            Assert.True(ShellExtensionConfiguration.LoadFromFile(filename, out loaded));

            typeof(MainForm).GetProperty("ShellExtensions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this.Form, loaded);
            GlobalEvents.RaiseLoadedEvent(this.Form);
        }

        /// <summary>
        /// Runs action on the dialog of type T once it shows, so a modal dialog can be answered.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
            // message loop, so it must be started before the call that shows the dialog. It checks
            // every 50 ms.
            Timer timer = new Timer { Interval = 50 };

            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);

                if (dialog != null)
                {
                    // The timer is disposed before the action runs, so the action can never be
                    // invoked twice for the same dialog.
                    timer.Dispose();
                    action(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next modal dialogs in turn, message boxes and file dialogs included.
        /// </summary>
        public static void Answer(params DialogResult[] results)
        {
            Queue<DialogResult> answers = new Queue<DialogResult>(results);
            // Holds the dialog answered last, which can still be listed as open and visible until
            // its loop ends; without it the next answer would go to the same dialog. Example:
            // Answer(Yes, Cancel) gives Yes to a save prompt, then Cancel to the file dialog that
            // follows it.
            Form answered = null;
            Timer timer = new Timer { Interval = 50 };

            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.Modal && form != answered);

                if (dialog != null)
                {
                    answered = dialog;
                    // Setting DialogResult on a modal form closes it with that result.
                    dialog.DialogResult = answers.Dequeue();

                    // Polling stops once every answer is used, so later dialogs are left alone.
                    if (answers.Count == 0)
                    {
                        timer.Dispose();
                    }
                }
            };
            timer.Start();
        }

        public static ShellExtensionConfiguration Sample()
        {
            ShellExtensionConfiguration configuration = new ShellExtensionConfiguration();
            // Builds the shape that many tests index into: one extension for files, whose items
            // are Edit, a separator from the parameterless constructor, and the popup More, which
            // holds Hash.
            ShellExtensionEntry extension = new ShellExtensionEntry("Tools", "Developer tools", Guid.NewGuid());
            MenuItemEntry popup = new MenuItemEntry("More", "");

            popup.MenuItemList.Add(new MenuItemEntry("Hash", "/opt/tools/hash", "%1"));
            extension.LocationFiles = true;
            extension.MenuItemList.Add(new MenuItemEntry("Edit", "/opt/tools/edit", "\"%1\""));
            extension.MenuItemList.Add(new MenuItemEntry());
            extension.MenuItemList.Add(popup);
            configuration.ShellExtensionList.Add(extension);

            return configuration;
        }

        /// <summary>
        /// GlobalEvents are static and the form never leaves them, so they are emptied before the
        /// next form is opened.
        /// </summary>
        public void Dispose()
        {
            // Sets every non-public static field of GlobalEvents to null, which drops the handlers
            // that any form has added.
            foreach (FieldInfo field in typeof(GlobalEvents).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                field.SetValue(null, null);
            }

            Program.ApplicationDirty = false;
            this.Form.Dispose();
        }
    }
}
