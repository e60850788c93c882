namespace Lanvaria.Windows.Forms.Tools
{
	using System.ComponentModel;
	using System.ComponentModel.Design;

	/// <summary>
	/// The smart-tag items of a <see cref="ProgressBarAdv"/> in the designer. Values are set through
	/// the property descriptors so the designer records them.
	/// </summary>
	public class ProgressBarAdvActionLists : DesignerActionList
	{
		private readonly ProgressBarAdv progressBar;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarAdvActionLists"/> class.
		/// </summary>
		public ProgressBarAdvActionLists(IComponent component)
			: base(component)
		{
			progressBar = (ProgressBarAdv)component;
		}

		public ProgressBarStyles ProgressStyle
		{
			get { return progressBar.ProgressStyle; }
			set { SetProperty("ProgressStyle", value); }
		}

		public ProgressBarBackgroundStyles BackgroundStyle
		{
			get { return progressBar.BackgroundStyle; }
			set { SetProperty("BackgroundStyle", value); }
		}

		public ProgressBarTextStyles TextStyle
		{
			get { return progressBar.TextStyle; }
			set { SetProperty("TextStyle", value); }
		}

		public int Value
		{
			get { return progressBar.Value; }
			set { SetProperty("Value", value); }
		}

		private void SetProperty(string name, object value)
		{
			TypeDescriptor.GetProperties(progressBar)[name].SetValue(progressBar, value);
		}

		/// <summary>
		/// Returns the items shown in the smart tag.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			items.Add(new DesignerActionHeaderItem("Appearance"));
			items.Add(new DesignerActionPropertyItem("ProgressStyle", "Progress style", "Appearance"));
			items.Add(new DesignerActionPropertyItem("BackgroundStyle", "Background style", "Appearance"));
			items.Add(new DesignerActionPropertyItem("TextStyle", "Text style", "Appearance"));
			items.Add(new DesignerActionHeaderItem("Behavior"));
			items.Add(new DesignerActionPropertyItem("Value", "Value", "Behavior"));
			return items;
		}
	}
}
