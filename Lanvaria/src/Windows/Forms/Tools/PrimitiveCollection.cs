/*
 * Holds Primitive items on top of CollectionBase and reports changes through the CollectionChanged
 * event. Add, AddRange and Remove each update InnerList first and then call OnCollectionChanged,
 * which passes the arguments to RaiseCollectionChanged to notify subscribers. Clearing detaches
 * every item from its OwnerControl and raises no CollectionChanged event; neither does the indexer
 * setter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// 图元集合， 继承自 CollectionBase
    /// </summary>
    [Editor(typeof(GradientPanelExtCollectionEditor), typeof(UITypeEditor))]
    public class PrimitiveCollection : System.Collections.CollectionBase, ICloneable
    {
        /// <summary>
        /// 图元集合事件：集合改变
        /// </summary>
        public event CollectionChangeEventHandler CollectionChanged;

        /// <summary>
        /// 图元集合事件：集合改变-事件
        /// </summary>
        /// <param name="args"></param>
        void RaiseCollectionChanged(CollectionChangeEventArgs args)
        {
            // With no subscribers the notification is silently dropped.
            if (CollectionChanged == null)
                return;
            CollectionChanged(this, args);
        }

        /// <summary>
        /// 图元集合事件：集合改变-事件  
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnCollectionChanged(CollectionChangeEventArgs args)
        {
            // Subclasses can override this hook; they must call the base to keep the event firing.
            RaiseCollectionChanged(args);
        }

        /// <summary>
        /// 图元集合事件：集合添加图元
        /// </summary>
        /// <param name="primitive"></param>
        public void Add(Primitive primitive)
        {
            // A null item is ignored and raises no event.
            if (primitive == null)
                return;
            InnerList.Add(primitive);
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, primitive));
        }

        /// <summary>
        /// 图元集合事件：集合添加图元-范围
        /// </summary>
        /// <param name="primitives"></param>
        public void AddRange(Primitive[] primitives)
        {
            if (primitives == null)
                return;
            InnerList.AddRange(primitives);
            // The whole array is the event element, so one event is raised even for an empty
            // array.
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, primitives));
        }

        /// <summary>
        /// 图元集合事件：集合移除图元
        /// </summary>
        /// <param name="primitive"></param>
        public void Remove(Primitive primitive)
        {
            if (primitive == null)
                return;
            InnerList.Remove(primitive);
            // The event is raised even when the item was not in the list.
            OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, primitive));
        }

        /// <summary>
        /// 图元集合事件:清除集合前设置集合中的图元控件的控件集合所属为null
        /// </summary>
        protected override void OnClear()
        {
            // Runs before base.OnClear so the items are still present to detach.
            foreach (var item in InnerList)
            {
                ((Primitive)item).OwnerControl = null;
            }
            base.OnClear();
        }

        /// <summary>
        /// 图元集合索引器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Primitive this[int index]
        {
            // Replacing an item raises no event and leaves OwnerControl of the old item unchanged.
            set { InnerList[index] = value; }
            get { return (Primitive)InnerList[index]; }
        }

        /// <summary>
        /// 图元集合克隆
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            PrimitiveCollection items = new PrimitiveCollection();
            foreach (Primitive item in InnerList)
            {
                // If Clone returns a non-Primitive, the as-cast yields null and Add skips it, so
                // the copy can be shorter.
                items.Add(item.Clone() as Primitive);
            }
            return items;
        }
    }//CLASS_END
}
