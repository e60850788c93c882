/*
 * Tab page collection for a WorkbookView; the constructor hands the view to the base collection
 * and also keeps its own reference.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Lanvaria.Windows.Forms
{
    public class WorksheetViewCollection : TabBarPageCollection
    {
        private WorkbookView owner;

        public WorksheetViewCollection(WorkbookView owner) : base(owner)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Adds nothing of its own and passes the page straight to the base collection.
        /// </summary>
        public override void Add(TabBarPage value)
        {
            base.Add(value);
        }
    }
}
