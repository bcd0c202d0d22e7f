/*
 * A CollectionBase of NCommand that calls m_Changed after each change. Inserts, removes and clears
 * made through the base hooks notify once each. AddRange writes to InnerList, skipping those hooks
 * and any validation, and notifies once for the whole batch.
 */
using System;
using System.Collections;

namespace Nevron.UI.WinForm.Controls;

public class NCommandCollection : CollectionBase
{
	[NonSerialized]
	internal EventHandler m_Changed;

	public NCommand this[int index] => (NCommand)List[index];

	public void AddRange(NCommand[] commands)
	{
		foreach (NCommand command in commands)
			InnerList.Add(command);
		OnChanged();
	}

	internal void DisposeChildren()
	{
		// Disposes every command; Clear then notifies through OnClearComplete.
		foreach (NCommand command in InnerList)
			command.Dispose();
		Clear();
	}

	protected override void OnInsertComplete(int index, object value) { OnChanged(); }
	protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
	protected override void OnClearComplete() { OnChanged(); }

	void OnChanged()
	{
		m_Changed?.Invoke(this, EventArgs.Empty);
	}
}
