/*
 * Constructor part of SelectorPanel: keeps the owning selector and border distance, starts the
 * cell in psNormal and invalidates it.
 */
namespace Nevron.Editors
{
	internal partial class SelectorPanel
	{
		public SelectorPanel(ImageSelector imageSelector, int nDistanceFromBorder)
		{
			m_imageSelector = imageSelector;
			m_nDistanceFromBorder = nDistanceFromBorder;
			m_nPanelState = PanelState.psNormal;
			Invalidate();
		}
	}
}
