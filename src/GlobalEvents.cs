/*
 * Gives the program one static hub of events, so a button can raise a command without knowing
 * which form handles it, and any form can listen for what has happened. Each Raise method calls
 * its event's handlers directly on the caller's thread. It passes the sender through with empty
 * arguments, except for the new command, which carries a NewItemEventArgs saying what kind of item
 * to create. Because the events are static, a subscriber stays reachable until it removes its
 * handler.
 */
using System;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// The program's commands and notifications. A command (Load, Save, New, ...) is raised by a
    /// button and carried out by its handler; a notification (Loaded, Saved, Closed, ...) tells
    /// that it has happened.
    /// </summary>
    public static class GlobalEvents
    {
        /// <summary>
        /// Tells the new event's handler what to create.
        /// </summary>
        public class NewItemEventArgs : EventArgs
        {
            public enum NewItemType
            {
                DEFAULT,
                SHELL_EXTENSION,
                MENU_ITEM_ENTRY
            }

            /// <summary>
            /// The kind is fixed here and read only through the three Is methods, so a handler can
            /// test it but not change it.
            /// </summary>
            public NewItemEventArgs(NewItemType type)
            {
                this.type = type;
            }

            public bool IsDefault()
            {
                return this.type == NewItemType.DEFAULT;
            }

            public bool IsShellExtension()
            {
                return this.type == NewItemType.SHELL_EXTENSION;
            }

            public bool IsMenuItemEntry()
            {
                return this.type == NewItemType.MENU_ITEM_ENTRY;
            }

            private NewItemType type;
        }

        public static event EventHandler DirtyEvent;
        public static event EventHandler LoadEvent;
        public static event EventHandler LoadedEvent;
        public static event EventHandler SaveEvent;
        public static event EventHandler SavedEvent;
        public static event EventHandler CloseEvent;
        public static event EventHandler ClosedEvent;
        public static event EventHandler ChangedEvent;
        public static event EventHandler ImportEvent;
        public static event EventHandler ImportedEvent;
        public static event EventHandler RegisterEvent;
        public static event EventHandler UnregisterEvent;
        public static event EventHandler NewEvent;
        public static event EventHandler EditEvent;
        public static event EventHandler DeleteEvent;

        public static void RaiseDirtyEvent(object sender) { Raise(DirtyEvent, sender, EventArgs.Empty); }
        public static void RaiseLoadEvent(object sender) { Raise(LoadEvent, sender, EventArgs.Empty); }
        public static void RaiseLoadedEvent(object sender) { Raise(LoadedEvent, sender, EventArgs.Empty); }
        public static void RaiseSaveEvent(object sender) { Raise(SaveEvent, sender, EventArgs.Empty); }
        public static void RaiseSavedEvent(object sender) { Raise(SavedEvent, sender, EventArgs.Empty); }
        public static void RaiseCloseEvent(object sender) { Raise(CloseEvent, sender, EventArgs.Empty); }
        public static void RaiseClosedEvent(object sender) { Raise(ClosedEvent, sender, EventArgs.Empty); }
        public static void RaiseChangedEvent(object sender) { Raise(ChangedEvent, sender, EventArgs.Empty); }
        public static void RaiseImportEvent(object sender) { Raise(ImportEvent, sender, EventArgs.Empty); }
        public static void RaiseImportedEvent(object sender) { Raise(ImportedEvent, sender, EventArgs.Empty); }
        public static void RaiseRegisterEvent(object sender) { Raise(RegisterEvent, sender, EventArgs.Empty); }
        public static void RaiseUnregisterEvent(object sender) { Raise(UnregisterEvent, sender, EventArgs.Empty); }
        /// <summary>
        /// Handlers of NewEvent receive these args typed as EventArgs and must cast them to
        /// NewItemEventArgs to learn the kind.
        /// </summary>
        public static void RaiseNewEvent(object sender, NewItemEventArgs args) { Raise(NewEvent, sender, args); }
        public static void RaiseEditEvent(object sender) { Raise(EditEvent, sender, EventArgs.Empty); }
        public static void RaiseDeleteEvent(object sender) { Raise(DeleteEvent, sender, EventArgs.Empty); }

        /// <summary>
        /// The event is passed in as a value, so the check and the call use the same delegate even
        /// if a handler is removed in between.
        /// </summary>
        private static void Raise(EventHandler handler, object sender, EventArgs args)
        {
            // With no subscribers the event is null and nothing happens. Otherwise each handler
            // runs in the order it was added, and an exception in one stops the handlers after it
            // and reaches the caller.
            if (handler != null)
            {
                handler(sender, args);
            }
        }
    }
}
