using System;
using System.Drawing;
using System.Windows.Forms;

namespace PLCWinForm.EtherNet_LX6.EhternetOperCfg
{
	/// <summary>
	/// IPv4 address editor: four number boxes of 0..255 joined by dots, placed into a host panel.
	/// Text is "a.b.c.d"; a cleared editor gives an empty string, and a part left empty gives
	/// an address the dialog's IPv4 check refuses.
	/// </summary>
	public class SubIPBox : UserControl
	{
		private readonly TextBox[] _parts = new TextBox[4];
		private bool _setting;

		/// <summary>
		/// Raised after any part changes, by typing or through Text/Clear.
		/// </summary>
		public event EventHandler TextChangeEvent;

		public SubIPBox()
		{
			BackColor = Color.White;
			for (int i = 0; i < _parts.Length; i++)
			{
				var box = new TextBox();
				box.BorderStyle = BorderStyle.None;
				box.TextAlign = HorizontalAlignment.Center;
				box.MaxLength = 3;
				box.Tag = i;
				box.KeyPress += PartKeyPress;
				box.TextChanged += PartTextChanged;
				_parts[i] = box;
				Controls.Add(box);
			}
		}

		/// <summary>
		/// Places the editor into the host panel, filling it.
		/// </summary>
		public void InitSubIpTxtBox(Panel panel, bool bReadOnly)
		{
			Dock = DockStyle.Fill;
			foreach (var box in _parts)
			{
				box.ReadOnly = bReadOnly;
			}
			panel.Controls.Add(this);
			LayoutParts();
		}

		public override string Text
		{
			get
			{
				if (Array.TrueForAll(_parts, p => p.Text.Length == 0))
				{
					return string.Empty;
				}
				return string.Join(".", Array.ConvertAll(_parts, p => p.Text));
			}
			set
			{
				string[] items = (value ?? string.Empty).Split('.');
				_setting = true;
				for (int i = 0; i < _parts.Length; i++)
				{
					_parts[i].Text = i < items.Length ? items[i].Trim() : string.Empty;
				}
				_setting = false;
				TextChangeEvent?.Invoke(this, EventArgs.Empty);
			}
		}

		public void Clear()
		{
			Text = string.Empty;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			BackColor = Enabled ? Color.White : SystemColors.Control;
			foreach (var box in _parts)
			{
				box.BackColor = BackColor;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutParts();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The dots between the parts.
			for (int i = 1; i < _parts.Length; i++)
			{
				int x = _parts[i].Left - 5;
				TextRenderer.DrawText(e.Graphics, ".", Font, new Point(x, _parts[i].Top - 1), ForeColor);
			}
		}

		private void LayoutParts()
		{
			int slot = Math.Max(ClientSize.Width / _parts.Length, 8);
			int top = Math.Max((ClientSize.Height - _parts[0].Height) / 2, 0);
			for (int i = 0; i < _parts.Length; i++)
			{
				_parts[i].SetBounds(i * slot + 2, top, slot - 7, _parts[i].Height);
			}
			Invalidate();
		}

		private void PartKeyPress(object sender, KeyPressEventArgs e)
		{
			var box = (TextBox)sender;
			int index = (int)box.Tag;
			if (e.KeyChar == '.')
			{
				// A dot moves on to the next part.
				e.Handled = true;
				if (box.Text.Length > 0 && index < _parts.Length - 1)
				{
					_parts[index + 1].Focus();
					_parts[index + 1].SelectAll();
				}
				return;
			}
			if (e.KeyChar == '\b' && box.Text.Length == 0 && index > 0)
			{
				// Backspace in an empty part goes back to the previous one.
				e.Handled = true;
				_parts[index - 1].Focus();
				_parts[index - 1].SelectionStart = _parts[index - 1].Text.Length;
				return;
			}
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void PartTextChanged(object sender, EventArgs e)
		{
			var box = (TextBox)sender;
			int index = (int)box.Tag;
			string digits = string.Empty;
			foreach (char c in box.Text)
			{
				if (char.IsDigit(c))
				{
					digits += c;
				}
			}
			if (digits.Length > 3)
			{
				digits = digits.Substring(0, 3);
			}
			// A part above 255 is held at 255.
			if (digits.Length > 0 && int.Parse(digits) > 255)
			{
				digits = "255";
			}
			if (digits != box.Text)
			{
				box.Text = digits;
				box.SelectionStart = box.Text.Length;
				return;
			}
			if (_setting)
			{
				return;
			}
			// A full part moves on to the next one while typing.
			if (box.Focused && digits.Length == 3 && index < _parts.Length - 1)
			{
				_parts[index + 1].Focus();
				_parts[index + 1].SelectAll();
			}
			TextChangeEvent?.Invoke(this, EventArgs.Empty);
		}
	}
}
