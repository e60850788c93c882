using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lanvaria.Shared.Utils.KeyBinding
{
    /// <summary>A key that no binding handled.</summary>
    public class ProcessCommandsEventArgs : EventArgs
    {
        public ProcessCommandsEventArgs(Keys keyData)
        {
            KeyData = keyData;
        }

        public Keys KeyData { get; }
    }

    public delegate void ProcessCommandsEventHandler(object sender, ProcessCommandsEventArgs e);

    /// <summary>A control whose named commands can be bound to keys.</summary>
    public interface IKeyBinderContainer
    {
        /// <summary>The commands by name.</summary>
        IDictionary<string, Action> Commands { get; }

        /// <summary>Binds the control's default keys (through KeyBinder).</summary>
        void RegisterDefaultKeyBindings();
    }
}

namespace Lanvaria.Shared.Utils.KeyBinding.Commands
{
    /// <summary>Command names of the editor's default key bindings.</summary>
    public static class EditCommands
    {
        public const string MoveLeft = "MoveLeft", MoveRight = "MoveRight", MoveUp = "MoveUp", MoveDown = "MoveDown";
        public const string SelectLeft = "SelectLeft", SelectRight = "SelectRight", SelectUp = "SelectUp", SelectDown = "SelectDown";
        public const string WordLeft = "WordLeft", WordRight = "WordRight";
        public const string LineStart = "LineStart", LineEnd = "LineEnd", SelectLineStart = "SelectLineStart", SelectLineEnd = "SelectLineEnd";
        public const string DocumentStart = "DocumentStart", DocumentEnd = "DocumentEnd";
        public const string PageUp = "PageUp", PageDown = "PageDown", SelectPageUp = "SelectPageUp", SelectPageDown = "SelectPageDown";
        public const string Backspace = "Backspace", Delete = "Delete", NewLine = "NewLine", Tab = "Tab", ShiftTab = "ShiftTab";
        public const string Copy = "Copy", Cut = "Cut", Paste = "Paste", Undo = "Undo", Redo = "Redo", SelectAll = "SelectAll";
        public const string ToggleInsert = "ToggleInsert", Find = "Find", Replace = "Replace", GoTo = "GoTo";
    }
}

namespace Lanvaria.Shared.Utils.KeyBinding.Implementation
{
    /// <summary>Runs the command bound to a key, and reports keys with no binding.</summary>
    public class KeyProcessor
    {
        private readonly Dictionary<Keys, string> m_bindings = new Dictionary<Keys, string>();
        private IDictionary<string, Action> m_commands = new Dictionary<string, Action>();

        public event ProcessCommandsEventHandler UnprocessedKey;

        /// <summary>Takes the container's commands and its default bindings.</summary>
        public void InitializeClassDefaults(IKeyBinderContainer container)
        {
            m_bindings.Clear();
            InitializeCommandsList(container);
            container.RegisterDefaultKeyBindings();
        }

        public void InitializeCommandsList(IKeyBinderContainer container)
        {
            m_commands = container.Commands;
        }

        public void Bind(Keys keys, string command) => m_bindings[keys] = command;

        /// <summary>Runs the bound command; false (and UnprocessedKey) when the key has no binding.</summary>
        public bool ProcessKey(Keys keyData)
        {
            if (m_bindings.TryGetValue(keyData, out string name) && m_commands.TryGetValue(name, out Action command))
            {
                command();
                return true;
            }
            UnprocessedKey?.Invoke(this, new ProcessCommandsEventArgs(keyData));
            return false;
        }
    }
}

namespace Lanvaria.Windows.Forms.Edit.Utils
{
    /// <summary>Measures elapsed time.</summary>
    public class TimeCounter
    {
        private readonly System.Diagnostics.Stopwatch m_watch = System.Diagnostics.Stopwatch.StartNew();

        public long ElapsedMilliseconds => m_watch.ElapsedMilliseconds;
    }
}
