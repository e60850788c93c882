/*
 * Records design-time edits to a list as index positions into a snapshot of its contents, and
 * replays such positions later. While the parent is in design mode, the first change notification
 * snapshots the current items. GetDesignTimeChanges maps each current item to its index in that
 * snapshot, and SetDesignTimeChanges rebuilds the list from an index list with events suspended.
 * OnCollectionChanged tracks items added after the snapshot, so removing one also drops it from
 * the snapshot.
 */
using Lanvaria.ComponentModel;
using System.Collections;
using System.ComponentModel;

namespace Lanvaria.Collections
{
    public class VisuallyInheritableList:ArrayListExt
    {
        /// <summary>
        /// Items added after the snapshot; it stays null outside design mode, which turns off add
        /// and remove tracking.
        /// </summary>
        private ArrayList newItemsInDerivedClass;
        private IDesignable parent;
        /// <summary>
        /// Indices produced by GetDesignTimeChanges point into this snapshot, and it grows as
        /// unseen items appear.
        /// </summary>
        private ArrayList designTimeBaseClassCopy;//克隆的
        /// <summary>
        /// Set while SetDesignTimeChanges rewrites slots, so OnCollectionChanged does not track
        /// those writes.
        /// </summary>
        private bool bApplyingDesignTimeChanges=false;

        public VisuallyInheritableList()
            : base()
        {
        }

        public VisuallyInheritableList(object[] items)
            : base(items)
        {
        }

        public VisuallyInheritableList(IDesignable parent)
        {
            this.parent = parent;
        }

        private ArrayList BaseClassCopy
        {
            get { return designTimeBaseClassCopy; }
        }

        /// <summary>
        /// Clearing both before InitBaseClassCopy retakes the snapshot from the current items, but
        /// only in design mode.
        /// </summary>
        public void ReinitBaseClassCopy()
        {
            designTimeBaseClassCopy = null;
            newItemsInDerivedClass = null;
            InitBaseClassCopy();
        }

        private void InitBaseClassCopy()
        {
            // With no parent or outside design mode there is no snapshot, so DesignTimeChanges
            // returns null.
            if (parent == null || !parent.DesignMode)
                return;

            if (designTimeBaseClassCopy == null)
                designTimeBaseClassCopy = new ArrayList(this);

            if (newItemsInDerivedClass != null)
                return;

            newItemsInDerivedClass = new ArrayList();
        }

        public IDesignable Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public IntListDesignTime DesignTimeChanges
        {
            get
            {
                if (BaseClassCopy != null)
                    return GetDesignTimeChanges();
                else
                    return null;
            }

            set
            {
                // Dropping the snapshot first makes a non-null value be applied against a fresh
                // snapshot of the current items. With null, BaseClassCopy is now null, so
                // SetDesignTimeChanges returns without change.
                designTimeBaseClassCopy = null;
                if (value != null)
                {
                    InitBaseClassCopy();
                    SetDesignTimeChanges(value);
                }
                else
                    SetDesignTimeChanges(BaseClassCopy);
            }
        }

        protected virtual bool ShouldContinueIfItemsCountChanged()
        {
            return true;
        }

        protected virtual void SetDesignTimeChanges(ArrayList newPositionList)
        {
            // A count mismatch aborts only if an override of ShouldContinueIfItemsCountChanged
            // returns false.
            if (newPositionList == null ||
                (newPositionList.Count != Count && !ShouldContinueIfItemsCountChanged()))
                return;

            if (newPositionList.Count == 0)
            {
                Clear();
                return;
            }

            int new_pos = 0;
            ArrayList newItemList = new ArrayList();
            int i;

            for (i = 0; i < newPositionList.Count; i++)
                newItemList.Add(-1);

            // Positions at or beyond Count are skipped. For example, Count 3 and positions [2,0,5]
            // give [item2,item0], and the unused tail slot is removed.
            foreach (int n in newPositionList)
            {
                if (n < Count)
                {
                    newItemList[new_pos] = this[n];
                    new_pos++;
                }
            }
            if (new_pos < newItemList.Count)
                newItemList.RemoveRange(new_pos, newItemList.Count - new_pos);

            // Slots are overwritten in place and the surplus is removed, all while events are
            // suspended.
            bApplyingDesignTimeChanges = true;
            SuspendEvents();
            i = 0;
            foreach (object item in newItemList)
            {
                this[i] = item;
                i++;
            }
            if (i < Count)
                RemoveRange(i, Count - i);
            ResumeEvents(false);
            bApplyingDesignTimeChanges = false;
        }

        protected virtual IntListDesignTime GetDesignTimeChanges()
        {
            if (BaseClassCopy == null || BaseClassCopy.Count == 0)
                return null;

            int i, j;

            IntListDesignTime newPositionList = new IntListDesignTime();

            // Each item takes the index of its first match in the snapshot. For example, snapshot
            // [A,B] and list [B,C,A] yield [1,2,0], and the snapshot becomes [A,B,C].
            for (i = 0; i < Count; i++)
            {
                object item = this[i];
                for (j = 0; j < designTimeBaseClassCopy.Count; ++j)
                {
                    object base_item = designTimeBaseClassCopy[j];
                    if (IsIdenticalObjects(item, base_item))
                    {
                        newPositionList.Add(j);
                        break;
                    }
                }
                // j reaches the snapshot count only when no match was found.
                if (j == designTimeBaseClassCopy.Count)//新增加的
                {
                    designTimeBaseClassCopy.Add(item);
                    newPositionList.Add(j);
                }
            }

            return newPositionList;
        }

        protected virtual bool IsIdenticalObjects(object item1, object item2)
        {
            // Reference equality by default; overrides may compare by value.
            return item1 == item2;
        }

        protected override void OnCollectionChanging()
        {
            // The snapshot is taken before the base notification, so it holds the items as they
            // were before this change.
            InitBaseClassCopy();
            base.OnCollectionChanging();
        }

        protected override void OnCollectionChanged(CollectionChangeEventArgs args)
        {
            if (!bApplyingDesignTimeChanges)
            {
                if (args.Action == CollectionChangeAction.Add &&
                    newItemsInDerivedClass != null)
                {
                    // Items already in the snapshot are not counted as new.
                    if ((designTimeBaseClassCopy == null) || !designTimeBaseClassCopy.Contains(args.Element))
                        newItemsInDerivedClass.Add(args.Element);
                }

                // Removing an item that was added after the snapshot also removes it from the
                // snapshot, so it gets no position later.
                if (args.Action == CollectionChangeAction.Remove &&
                    designTimeBaseClassCopy != null &&
                    newItemsInDerivedClass != null &&
                    newItemsInDerivedClass.Contains(args.Element))
                {
                    newItemsInDerivedClass.Remove(args.Element);
                    designTimeBaseClassCopy.Remove(args.Element);
                }
            }
            base.OnCollectionChanged(args);
        }
    }   
}
