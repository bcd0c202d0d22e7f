using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// The caption bar of the skinned frame: the caption content (image and text) and the caption
// buttons, placed from the right: close, maximize, minimize, help.
internal class CaptionToolContainer : NCaptionElement
{
	internal FrameWindowController m_Controller;
	internal NFrameCaptionButton m_Close, m_Maximize, m_Minimize, m_Help;

	internal CaptionToolContainer(FrameWindowController controller)
	{
		m_Controller = controller;
		AddChild(m_Close = new NFrameCaptionButton(20));
		AddChild(m_Maximize = new NFrameCaptionButton(9));
		AddChild(m_Minimize = new NFrameCaptionButton(8));
		AddChild(m_Help = new NFrameCaptionButton(21));
	}

	// The WM_NCHITTEST code for the last mouse position inside the caption: the button's code,
	// HTSYSMENU (3) on the caption image, HTCAPTION (2) elsewhere.
	internal IntPtr GetHitTestCode(Message m)
	{
		Point point = m_Controller.LastMousePosition;
		if (ItemFromPoint(point) is NFrameCaptionButton button)
			return (IntPtr)button.Id;
		if (Content.Image != null && Content.GetImageRenderBounds().Contains(point))
			return (IntPtr)3;
		return (IntPtr)2;
	}

	// Shows the buttons the frame asks for: none without a system menu; minimize and maximize
	// together when either box is on (the other one disabled); help only without them.
	internal void UpdateButtons()
	{
		INFrameControl frame = m_Controller.Frame;
		bool menu = frame.SystemMenu;
		bool boxes = menu && (frame.MinimizeBox || frame.MaximizeBox) && !frame.ToolWindow;
		m_Close.Visible = menu;
		m_Maximize.Visible = boxes;
		m_Maximize.Enabled = frame.MaximizeBox;
		m_Minimize.Visible = boxes;
		m_Minimize.Enabled = frame.MinimizeBox;
		m_Help.Visible = menu && frame.HelpButton && !boxes;
		PerformLayout();
	}
}
