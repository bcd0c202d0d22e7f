/*
 * Edits an NPointF in a drop-down panel that AddBox fills with one labelled number box per
 * coordinate, stacked in rows. EditValue opens the panel through the editor service and builds a
 * new point from the boxes once it closes.
 */
namespace Nevron.Editors
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Nevron.GraphicsCore;
	using Nevron.UI.WinForm.Controls;

	/// <summary>
	/// Edits an NPointF in two number boxes (X, Y) dropped down under the property.
	/// </summary>
	public class NPointFEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// With no editor service, or a value that is not an NPointF, the value comes back
			// unchanged.
			if(service == null || !(value is NPointF))
				return value;

			NPointF point = (NPointF)value;
			using(Panel panel = new Panel())
			{
				panel.Size = new Size(120, 52);
				NNumericUpDown x = AddBox(panel, "X", 0, point.X);
				NNumericUpDown y = AddBox(panel, "Y", 1, point.Y);

				// Blocks until the drop-down closes; only then are the boxes read.
				service.DropDownControl(panel);

				// A new point is returned even when nothing changed; each decimal is cast back to
				// float.
				return new NPointF((float)x.Value, (float)y.Value);
			}
		}

		static NNumericUpDown AddBox(Panel panel, string name, int row, float value)
		{
			Label label = new Label();
			label.Text = name;
			// Rows are 24 pixels apart, so row 1's box spans y 28 to 48, inside the 52-pixel
			// panel.
			label.Bounds = new Rectangle(4, row * 24 + 6, 16, 16);

			NNumericUpDown box = new NNumericUpDown();
			box.DecimalPlaces = 2;
			// A coordinate outside the int range makes the Value assignment throw. A NaN or
			// infinite coordinate already throws in the decimal cast.
			box.Minimum = int.MinValue;
			box.Maximum = int.MaxValue;
			box.Value = (decimal)value;
			box.Bounds = new Rectangle(22, row * 24 + 4, 94, 20);

			panel.Controls.Add(label);
			panel.Controls.Add(box);
			return box;
		}
	}
}
