namespace Nevron.Editors
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	/// <summary>
	/// Edits a copy of a value (such as an item layout's position settings) in a modal
	/// NEditorObjectInputOutput dialog; OK gives the edited copy, Cancel the original value.
	/// </summary>
	public class NPositionEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using(NEditorObjectInputOutput form = new NEditorObjectInputOutput(true))
			{
				form.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.DisplayName : "Position";
				form.m_ObjectIn = value;

				IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();

				return result == DialogResult.OK ? form.m_ObjectOut : value;
			}
		}
	}
}
