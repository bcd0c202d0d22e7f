/*
 * Provides a modal property-grid editor for an item-layout value: EditValue opens an
 * NEditorObjectInputOutput form with the current value and returns the form's output, or the
 * unchanged input when the user cancels.
 */
namespace Nevron.Diagram.Layout
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class NItemLayoutTypeEditor : System.Drawing.Design.UITypeEditor
	{
		public NItemLayoutTypeEditor() : base()
		{
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object inObj)
		{
			// The using block disposes the form on both return paths.
			using(Nevron.Editors.NEditorObjectInputOutput editorForm = new Nevron.Editors.NEditorObjectInputOutput(true))
			{
				editorForm.Text = "Item Layout Editor";
				editorForm.m_ObjectIn = inObj;
				editorForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

				if(editorForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				{
					return inObj;
				}

				return editorForm.m_ObjectOut;
			}
		}

	}
}
