using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PLC.Tests
{
    /// <summary>
    /// What the UI tests share: private members reached by reflection, keys typed into an editor's surface, the
    /// controls inside a control, and waiting while the message loop runs.
    /// </summary>
    internal static class Ui
    {
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Calls a non-public instance method that type declares, chosen by the types of args.</summary>
        internal static void Call(object target, Type type, string method, params object[] args)
        {
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        internal static void Key(Control surface, Keys keys)
        {
            Call(surface, typeof(Control), "OnKeyDown", new KeyEventArgs(keys));
            Call(surface, typeof(Control), "OnKeyUp", new KeyEventArgs(keys));
        }

        internal static void Type(Control surface, string text)
        {
            foreach (char c in text)
            {
                Keys key = c == '.' ? Keys.OemPeriod : (Keys)char.ToUpperInvariant(c);
                Call(surface, typeof(Control), "OnKeyDown", new KeyEventArgs(key));
                Call(surface, typeof(Control), "OnKeyPress", new KeyPressEventArgs(c));
                Call(surface, typeof(Control), "OnKeyUp", new KeyEventArgs(key));
            }
        }

        /// <summary>The controls inside c, each before its own children.</summary>
        internal static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child))
                    yield return d;
            }
        }

        /// <summary>Runs the message loop until done or ms have passed.</summary>
        internal static void Wait(Func<bool> done, int ms = 4000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Drives the modal windows on the test's thread from a WinForms timer: each message box
    /// is recorded and answered with OK, and the steps run one per tick, each on the first
    /// shown form it accepts (returns true for), so the form paints between them.
    /// </summary>
    internal sealed class ModalDriver : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Queue<Func<Form, bool>> _steps;
        private bool _busy;
        public readonly List<string> Messages = new List<string>();

        public ModalDriver(params Func<Form, bool>[] steps)
        {
            _steps = new Queue<Func<Form, bool>>(steps);
            _timer.Tick += Tick;
            _timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Only this thread's windows; tests of other classes may run beside.
                if (form.InvokeRequired)
                    continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    if (form.Visible && form.DialogResult == DialogResult.None)
                    {
                        Messages.Add(Ui.Field<string>(form, "msgbox_text"));
                        form.DialogResult = DialogResult.OK;
                    }
                }
                else if (_steps.Count > 0 && !_busy && form.Visible)
                {
                    _busy = true;
                    bool accepted = _steps.Peek()(form);
                    if (accepted)
                        _steps.Dequeue();
                    _busy = false;
                    if (accepted)
                        return;
                }
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
