namespace Nevron.UI.WinForm.Controls;

// A caption button of the skinned frame. Its Id is the hit-test code it stands for:
// 8 minimize, 9 maximize, 20 close, 21 help.
internal class NFrameCaptionButton : NCaptionButtonItem
{
	internal NFrameCaptionButton(int id)
	{
		Id = id;
	}
}
