/*
 * Wraps ArrayList so that each override that changes the items calls the empty
 * OnCollectionChanging hook first and reports the change through OnCollectionChanged afterwards.
 * CollectionChanged is raised only while suspendCount is zero. SuspendEvents and ResumeEvents nest
 * by counting, so a batch of edits can stay silent and end with one Refresh.
 */
using System.Collections;
using System.ComponentModel;

namespace Lanvaria.Collections
{
    /// <summary>
    /// An ArrayList that calls OnCollectionChanging before and OnCollectionChanged after each
    /// change of its items.
    /// </summary>
    public class ArrayListExt : ArrayList
    {
        public ArrayListExt()
        {
        }

        public ArrayListExt(object[] items) : base(items)
        {
        }

        /// <summary>
        /// Depth of nested SuspendEvents calls; listeners are notified only at depth zero.
        /// </summary>
        private int suspendCount;

        public event CollectionChangeEventHandler CollectionChanged;

        protected virtual void OnCollectionChanging()
        {
        }

        protected virtual void OnCollectionChanged(CollectionChangeEventArgs args)
        {
            // Notifications made while suspended are dropped, not queued, which is why
            // ResumeEvents can follow a batch with a Refresh.
            if (CollectionChanged != null && suspendCount == 0)
            {
                CollectionChanged(this, args);
            }
        }

        /// <summary>
        /// Starts a batch of changes; listeners hear nothing until the matching ResumeEvents.
        /// </summary>
        public void SuspendEvents()
        {
            suspendCount++;
        }

        /// <summary>
        /// Ends a batch of changes; when raiseRefresh is set, listeners are told to read the whole
        /// list again.
        /// </summary>
        public void ResumeEvents(bool raiseRefresh)
        {
            // The guard keeps the count from going below zero when ResumeEvents has no matching
            // SuspendEvents.
            if (suspendCount > 0)
                suspendCount--;
            // The Refresh still passes through the suspend check, so it reaches listeners only
            // when this call brings the count to zero. For example, after two SuspendEvents calls,
            // the first ResumeEvents(true) leaves the count at 1 and nothing is raised.
            if (raiseRefresh)
            {
                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
            }
        }

        public override int Add(object value)
        {
            OnCollectionChanging();
            int index = base.Add(value);
            // The event arguments carry the item, not its index; Insert reports the same way.
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
            return index;
        }

        public override void Insert(int index, object value)
        {
            OnCollectionChanging();
            base.Insert(index, value);
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }

        public override object this[int index]
        {
            get { return base[index]; }
            set
            {
                OnCollectionChanging();
                object old = base[index];
                base[index] = value;
                // A replacement reaches listeners as two events, a Remove of the old item and then
                // an Add of the new one.
                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, old));
                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
            }
        }

        public override void Remove(object obj)
        {
            // Only the first equal item is removed; if there is none, neither the hook nor the
            // event runs.
            int index = IndexOf(obj);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        public override void RemoveAt(int index)
        {
            OnCollectionChanging();
            object old = base[index];
            base.RemoveAt(index);
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, old));
        }

        public override void RemoveRange(int index, int count)
        {
            OnCollectionChanging();
            ArrayList removed = GetRange(index, count);
            base.RemoveRange(index, count);
            foreach (object old in removed)
            {
                OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, old));
            }
        }

        public override void Clear()
        {
            OnCollectionChanging();
            base.Clear();
            // One Refresh is raised instead of a Remove for each item.
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        }
    }

    /// <summary>
    /// The positions of the items of a visually inheritable list, as the designer stores them.
    /// </summary>
    public class IntListDesignTime : ArrayList
    {
    }
}
