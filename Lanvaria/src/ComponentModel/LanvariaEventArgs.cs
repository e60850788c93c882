using System;

namespace Lanvaria.ComponentModel
{
    /// <summary>
    /// The base of the event arguments of the library.
    /// </summary>
    public class LanvariaEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Implements IDisposable: Dispose calls Dispose(true), the finalizer Dispose(false).
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        ~Disposable()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// Marks a property whose value is written when its owner is traced.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TracePropertyAttribute : Attribute
    {
        public TracePropertyAttribute(bool traceProperty)
        {
            this.TraceProperty = traceProperty;
        }

        public bool TraceProperty { get; }
    }

    /// <summary>
    /// An object that knows whether it is being designed.
    /// </summary>
    public interface IDesignable
    {
        bool DesignMode { get; }
    }
}
