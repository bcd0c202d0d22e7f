/*
 * Checks that an animated tree layout shows each of its frames. A drawing view subclass records
 * the watched child's bounds whenever SmartRefresh is called and whenever it paints. The test asks
 * for one refresh per frame and for both records to match, meaning every refreshed position was
 * also painted.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.Diagram.Layout;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Xunit;

namespace Nevron.Diagram.WinForm.Components.Tests
{
	public class AnimateTests
	{
		// Keeps the child's bounds at each refresh and at each paint.
		class View : NDrawingView
		{
			public NShape Child;
			public List<NRectangleF> Refreshed = new List<NRectangleF>(), Painted = new List<NRectangleF>();
			/// <summary>
			/// Bounds are recorded before the base call, so they are the ones the refresh was asked
			/// for.
			/// </summary>
			public override void SmartRefresh()
			{
				if(Child != null)
					Refreshed.Add(Child.Bounds);
				base.SmartRefresh();
			}
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				if(Child != null)
					Painted.Add(Child.Bounds);
			}
		}

		[Fact]
		public void AnimatedTreeLayoutPaintsEveryFrame()
		{
			NDrawingDocument document = new NDrawingDocument();
			// Root and child start on the same rectangle, so the layout has to move the child.
			NShape root = new NRectangleShape(new NRectangleF(300, 300, 40, 20)), child = new NRectangleShape(new NRectangleF(300, 300, 40, 20));
			document.ActiveLayer.AddChild(root);
			document.ActiveLayer.AddChild(child);
			NLineShape line = new NLineShape();
			document.ActiveLayer.AddChild(line);
			line.FromShape = root;
			line.ToShape = child;

			using(Form form = new Form())
			{
				View view = new View { Dock = DockStyle.Fill, Document = document };
				form.Controls.Add(view);
				form.Show();
				// The first paints run before Child is set, so they are not recorded.
				Application.DoEvents();
				view.Child = child;

				NTreeLayout layout = new NTreeLayout(document);
				layout.Animate = true;
				layout.AnimationFrames = 5;
				Assert.True(layout.Layout(new NNodeList(new[] { root })));

				// Five frames give five refreshes.
				Assert.Equal(5, view.Refreshed.Count);
				Assert.Equal(view.Refreshed, view.Painted);
			}
		}
	}
}
