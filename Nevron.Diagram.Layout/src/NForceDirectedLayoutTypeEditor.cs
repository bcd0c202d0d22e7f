namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// Editor of the force directed layout forces (MaxForce, StopForce): their X and Y components
	//-----------------------------------------------------------------------------------------------------------
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	internal class NForceDirectedLayoutTypeEditor : Nevron.Editors.NPointFEditor
	{
	}
}
