namespace Lanvaria.Windows.Forms.Tools
{
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.Windows.Forms.Design;
	using System.Security.Permissions;

	/// <summary>
	/// Provides Design-Time support for a Progressbar.
	/// </summary>
	public class ProgressBarAdvDesigner : System.Windows.Forms.Design.ControlDesigner
	{

		#region Variables

		private DesignerActionListCollection actionLists;

		#endregion

		/// <summary>
		/// Gets the design-time action lists supported by the component associated with the designer.
		/// </summary>
		/// <value>
		/// The design-time action lists supported by the component associated with the designer.
		/// </value>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The collection is built on first access and reused, so the action list is
				// created only once for each designer.
				if (actionLists == null)
				{
					actionLists = new DesignerActionListCollection();
					actionLists.Add(new ProgressBarAdvActionLists(this.Component));
				}
				return actionLists;
			}
		}
	}
}
