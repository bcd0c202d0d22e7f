/*
 * Drives the diagram commands through NDiagramUIController and checks their effect on shape
 * bounds, undo history, enabled and checked state, the library browser and the dialogs they open.
 * xUnit makes a new instance per test, so the constructor builds the form and document afresh each
 * time, and Dispose closes the form. Run looks a command up by id and executes it, returning the
 * controller's result, which is false when the command cannot run. Commands that open a modal
 * dialog block, so tests call OnDialog before Run and answer the dialog from a timer tick.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.Layout;
using Nevron.Diagram.WinForm;
using Nevron.Diagram.WinForm.Components;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Nevron.Diagram.WinForm.Components.Tests
{
	// Each test builds what the README example builds: a form with a drawing view and a library
	// browser joined by the controller, on a document with three shapes, all three selected
	// (A first, so A is the anchor).
	public class ComponentsTests : IDisposable
	{
		readonly Form m_Form = new Form();
		readonly NDrawingView m_View = new NDrawingView();
		readonly NLibraryBrowser m_Browser = new NLibraryBrowser();
		readonly NDiagramUIController m_Controller;
		readonly NDrawingDocument m_Document = new NDrawingDocument();
		readonly NShape A, B, C;

		public ComponentsTests()
		{
			m_View.Dock = DockStyle.Fill;
			m_Browser.Dock = DockStyle.Left;
			m_Form.Controls.Add(m_View);
			m_Form.Controls.Add(m_Browser);
			m_View.Document = m_Document;
			// The controller is built after the view has its document and before any shape is
			// selected.
			m_Controller = new NDiagramUIController(m_View, m_Browser);
			A = Shape("A", 10, 10, 40, 20);
			B = Shape("B", 100, 50, 60, 30);
			C = Shape("C", 250, 30, 50, 40);
			foreach (NShape shape in new[] { A, B, C })
				m_View.Selection.Select(shape);
			// The form is shown last, after the shapes and selection are in place.
			m_Form.Show();
		}

		public void Dispose()
		{
			m_Form.Dispose();
		}

		NShape Shape(string text, float x, float y, float w, float h)
		{
			NRectangleShape shape = new NRectangleShape(new NRectangleF(x, y, w, h));
			shape.Labels.DefaultLabel.Text = text;
			m_Document.ActiveLayer.AddChild(shape);
			return shape;
		}

		bool Run(int id)
		{
			return m_Controller.Execute(m_Controller.GetCommand(id));
		}

		static string Bounds(params NShape[] shapes)
		{
			// Each shape becomes X,Y,Width,Height (A at the start gives 10,10,40,20), and the
			// shapes are joined by spaces.
			return string.Join(" ", shapes.Select(s => string.Format("{0},{1},{2},{3}", s.Bounds.X, s.Bounds.Y, s.Bounds.Width, s.Bounds.Height)));
		}

		// Runs the action on the first visible form of the type once it shows.
		static void OnDialog(string typeName, Action<Form> action)
		{
			// A Windows Forms timer ticks on the UI thread and keeps ticking inside a modal
			// dialog's message loop, so it can reach a dialog that blocks the test. It polls every
			// 100 ms and stops at the first match, so the action runs once.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
				if (form == null)
					return;
				timer.Stop();
				action(form);
			};
			timer.Start();
		}

		static void FileDialog(Form form, string file, string button)
		{
			// Only controls whose exact type is ComboBox count, not subclasses; the button is
			// found by its caption.
			form.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = file;
			form.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
		}

		static Control Find(Control parent, string name)
		{
			// Searches all nested controls; an unknown name throws because the result array is
			// empty.
			return parent.Controls.Find(name, true)[0];
		}

		[Fact]
		public void AlignTopsMovesTheShapesToTheAnchorsTopAndOneUndoRestoresThem()
		{
			string before = Bounds(A, B, C);
			Assert.True(Run(DiagramCommandIds.AlignTops));
			// Only the tops move, to A's 10; x, width and height stay.
			Assert.Equal("10,10,40,20 100,10,60,30 250,10,50,40", Bounds(A, B, C));

			Assert.True(m_Document.HistoryService.Undo());
			Assert.Equal(before, Bounds(A, B, C));
		}

		[Fact]
		public void CenterInDocumentCentersTheSelectionOnThePage()
		{
			// the selection spans x 10..300, y 10..80; the page is 800 x 600
			Assert.True(Run(DiagramCommandIds.CenterInDocumentHorizontally));
			// The span is 290 wide, so its left edge goes to (800-290)/2 = 255 and every shape
			// shifts right by 245.
			Assert.Equal("255,10,40,20 345,50,60,30 495,30,50,40", Bounds(A, B, C));
			Assert.True(Run(DiagramCommandIds.CenterInDocumentVertically));
			// The span is 70 high, so its top goes to (600-70)/2 = 265, a shift of 255.
			Assert.Equal("255,265,40,20 345,305,60,30 495,285,50,40", Bounds(A, B, C));
		}

		[Fact]
		public void SpacingCommandsUseTheDocumentsStepAroundTheAnchor()
		{
			// horizontal gaps: 50 (A-B) and 90 (B-C); the anchor A stays
			m_Document.Settings.HorizontalSpacingStep = 5;
			// Each gap grows by 5 while A stays, so B moves 5 and C moves 10.
			Assert.True(Run(DiagramCommandIds.IncreaseHorizontalSpacing));
			Assert.Equal("10 105 260", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.X)));
			Assert.True(Run(DiagramCommandIds.DecreaseHorizontalSpacing));
			Assert.True(Run(DiagramCommandIds.DecreaseHorizontalSpacing));
			// Two decreases take 10 from each gap: B goes to 95 and C to 240.
			Assert.Equal("10 95 240", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.X)));
			Assert.True(Run(DiagramCommandIds.MakeHorizontalSpacingEqual));
			// The span 10..290 minus widths 40+60+50 leaves 130, which makes two gaps of 65: B at
			// 50+65 = 115, C at 115+60+65 = 240.
			Assert.Equal("10 115 240", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.X)));
			Assert.True(Run(DiagramCommandIds.RemoveHorizontalSpacing));
			// With no gaps each shape starts where the previous one ends: 50, then 50+60 = 110.
			Assert.Equal("10 50 110", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.X)));

			// vertically A (10..30), B (50..80), C (90..130); gaps may not become negative
			C.Translate(0, 60);
			m_Document.Settings.VerticalSpacingStep = 4;
			Assert.True(Run(DiagramCommandIds.IncreaseVerticalSpacing));
			// Gaps of 20 and 10 each grow by 4: B goes to 54 and C to 98.
			Assert.Equal("10 54 98", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.Y)));
			Assert.True(Run(DiagramCommandIds.RemoveVerticalSpacing));
			Assert.Equal("10 30 60", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.Y)));
			// The gaps are already zero, so the decrease does nothing and reports false.
			Assert.False(Run(DiagramCommandIds.DecreaseVerticalSpacing));
			C.Translate(0, 20);
			Assert.True(Run(DiagramCommandIds.MakeVerticalSpacingEqual));
			// After C moves to 80, the span 10..120 holds 90 of height, leaving two gaps of 10: B
			// at 40, C at 80.
			Assert.Equal("10 40 80", string.Join(" ", new[] { A, B, C }.Select(s => s.Bounds.Y)));
		}

		[Fact]
		public void SizeCommandsTakeTheAnchorsSizeAndSizeToGridSnapsToTheCells()
		{
			Assert.True(Run(DiagramCommandIds.MakeSameWidth));
			// B and C take A's width of 40 and keep their heights.
			Assert.Equal("40,30 40,40", B.Bounds.Width + "," + B.Bounds.Height + " " + C.Bounds.Width + "," + C.Bounds.Height);
			Assert.True(Run(DiagramCommandIds.MakeSameHeight));
			Assert.Equal("40,20 40,20", B.Bounds.Width + "," + B.Bounds.Height + " " + C.Bounds.Width + "," + C.Bounds.Height);
			C.Bounds = new NRectangleF(250, 30, 70, 70);
			Assert.True(Run(DiagramCommandIds.MakeSameSize));
			// C keeps its position and takes A's 40 by 20.
			Assert.Equal("250,30,40,20", Bounds(C));

			// cells of 20: edges go to the nearest grid line (a half to the even one), at least one cell
			C.Bounds = new NRectangleF(255, 33, 40, 5);
			Assert.True(Run(DiagramCommandIds.SizeToGrid));
			// C's edges 255, 33, 295 and 38 are 12.75, 1.65, 14.75 and 1.9 cells, which round to
			// 260, 40, 300 and 40; the zero height grows to one cell, 20. A's 10 and 30 are 0.5
			// and 1.5 cells, which go to 0 and 40. B, now 100,50,40,20, has its top 50 go to 40
			// and its bottom 70 go to 80.
			Assert.Equal("0,0,40,40 100,40,40,40 260,40,40,20", Bounds(A, B, C));
		}

		[Fact]
		public void CommandsAreDisabledWhenTheyCannotRun()
		{
			// The UI command made from the command reflects its Enabled state after
			// UpdateUICommands.
			NCommand alignButton = (NCommand)m_Controller.GetCommand(DiagramCommandIds.AlignTops).CreateUICommand();
			Assert.True(alignButton.Enabled);

			// only the anchor left: nothing to align or size to it, no gap to change
			m_View.Selection.Nodes.Remove(B);
			m_View.Selection.Nodes.Remove(C);
			m_Controller.UpdateUICommands();
			Assert.False(alignButton.Enabled);
			foreach (int id in new[] { DiagramCommandIds.AlignTops, DiagramCommandIds.MakeSameWidth, DiagramCommandIds.MakeSameHeight,
				DiagramCommandIds.MakeSameSize, DiagramCommandIds.IncreaseHorizontalSpacing, DiagramCommandIds.RemoveVerticalSpacing })
				Assert.False(m_Controller.GetCommand(id).Enabled);
			// Centring needs just one shape, so it stays on.
			Assert.True(m_Controller.GetCommand(DiagramCommandIds.CenterInDocumentHorizontally).Enabled);
			string before = Bounds(A, B, C);
			Assert.False(Run(DiagramCommandIds.AlignTops));
			// Neither the command nor its disabled button runs, and nothing moves.
			Assert.False(m_Controller.Execute(alignButton));
			Assert.Equal(before, Bounds(A, B, C));

			// spacing made equal needs three shapes; locked shapes do not move
			m_View.Selection.Select(B);
			// Two shapes are enough to align but not to make spacing equal.
			Assert.False(m_Controller.GetCommand(DiagramCommandIds.MakeHorizontalSpacingEqual).Enabled);
			Assert.True(m_Controller.GetCommand(DiagramCommandIds.AlignTops).Enabled);
			// With no permissions B cannot move, which alone disables alignment.
			B.Permissions = ShapePermissions.None;
			Assert.False(m_Controller.GetCommand(DiagramCommandIds.AlignTops).Enabled);

			// no library open: save and close are off; without a view or browser all is off
			Assert.False(m_Controller.GetCommand(DiagramCommandIds.SaveLibrary).Enabled);
			Assert.False(m_Controller.GetCommand(DiagramCommandIds.CloseLibrary).Enabled);
			NDiagramUIController empty = new NDiagramUIController(null, null);
			foreach (int id in new[] { DiagramCommandIds.CenterInDocumentVertically, DiagramCommandIds.ShowTreeLayoutDialog,
				DiagramCommandIds.NewLibrary, DiagramCommandIds.LibraryViewStyleList })
				Assert.False(empty.GetCommand(id).Enabled);
		}

		[Fact]
		public void LayoutCommandsOpenTheLayoutDialogForTheSelectionInTheDocumentsUnits()
		{
			m_Document.Resolution = 72;
			m_Document.MeasurementUnit = NGraphicsUnit.Inch;
			foreach (var expected in new[] {
				Tuple.Create(DiagramCommandIds.ShowTreeLayoutDialog, typeof(NTreeLayout)),
				Tuple.Create(DiagramCommandIds.ShowTableLayoutDialog, typeof(NTableLayout)),
				Tuple.Create(DiagramCommandIds.ShowForceDirectedLayoutDialog, typeof(NForceDirectedLayout)) })
			{
				NLayout layout = null;
				object nodes = null;
				// Registered before Run because the dialog is modal and Run returns only after it
				// closes. The tick reads the layout the property grid edits and the form's
				// m_Elements field, then cancels.
				OnDialog("NLayoutForm", form =>
				{
					layout = (NLayout)((PropertyGrid)form.Controls["PropertyGrid"]).SelectedObject;
					nodes = form.GetType().GetField("m_Elements").GetValue(form);
					((IButtonControl)form.Controls["CancelBtn"]).PerformClick();
				});
				// The command reports success even though the dialog was cancelled.
				Assert.True(Run(expected.Item1));
				Assert.IsType(expected.Item2, layout);
				// The dialog gets the view's node list itself, not a copy.
				Assert.Same(m_View.Selection.Nodes, nodes);
				Assert.Same(m_Document, layout.Document);
				// The layout takes the document's resolution and measurement unit.
				Assert.Equal(72f, layout.Resolution);
				Assert.Equal(NGraphicsUnit.Inch, layout.MeasurementUnit);
			}
		}

		[Fact]
		public void LibraryIsCreatedSavedClosedAndOpenedAgainWithItsShapes()
		{
			Assert.True(Run(DiagramCommandIds.NewLibrary));
			NLibraryGroup group = m_Browser.ExpandedGroup;
			// A new library gets a fixed name and becomes the active, expanded group.
			Assert.Equal("New library", group.Text);
			Assert.True(group.Active);
			group.AddShape(new NRectangleShape(new NRectangleF(0, 0, 30, 20)));
			NRectangleShape circle = new NRectangleShape(new NRectangleF(0, 0, 40, 40));
			circle.Labels.DefaultLabel.Text = "Box";
			group.AddShape(circle);
			ListView items = (ListView)m_Browser.Controls[0];
			// An item shows the shape's label text, or its type name when the label is empty.
			Assert.Equal(new[] { "NRectangleShape", "Box" }, items.Items.Cast<ListViewItem>().Select(i => i.Text));

			// A unique temporary name, deleted in finally whatever happens.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".library");
			try
			{
				// Mono's file dialogs: the file name box is their second plain combo box
				OnDialog("DialogForm", form => FileDialog(form, file, "Save"));
				// The save dialog opened here is answered by the timer set above.
				Assert.True(Run(DiagramCommandIds.SaveLibrary));
				Assert.True(File.Exists(file));
				Assert.True(Run(DiagramCommandIds.CloseLibrary));
				Assert.Null(m_Browser.ExpandedGroup);
				Assert.Empty(items.Items);
				// Closing empties the list and disables closing until another library is open.
				Assert.False(m_Controller.GetCommand(DiagramCommandIds.CloseLibrary).Enabled);

				OnDialog("DialogForm", form => FileDialog(form, file, "Open"));
				Assert.True(Run(DiagramCommandIds.OpenLibrary));
				NLibraryGroup opened = m_Browser.ExpandedGroup;
				Assert.True(opened.Active);
				// The reopened group is named after the file, without its extension.
				Assert.Equal(Path.GetFileNameWithoutExtension(file), opened.Text);
				// The second column shows each shape's width by height, as saved.
				Assert.Equal(new[] { "NRectangleShape 30 x 20", "Box 40 x 40" }, items.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void ViewStyleCommandsSwitchTheBrowsersViewAndShowAsChecked()
		{
			int[] ids = { DiagramCommandIds.LibraryViewStyleIconsOnly, DiagramCommandIds.LibraryViewStyleIconsAndNames,
				DiagramCommandIds.LibraryViewStyleIconsAndDetails, DiagramCommandIds.LibraryViewStyleList, DiagramCommandIds.LibraryViewStyleThumbnails };
			LibraryViewStyle[] styles = { LibraryViewStyle.IconsOnly, LibraryViewStyle.IconsAndNames, LibraryViewStyle.IconsAndDetails,
				LibraryViewStyle.List, LibraryViewStyle.Thumbnails };
			// The arrays run in parallel: entry i gives the command, the style, the ListView view
			// and the image width.
			View[] views = { View.LargeIcon, View.LargeIcon, View.Details, View.List, View.LargeIcon };
			int[] imageSizes = { 32, 32, 32, 16, 64 };
			Run(DiagramCommandIds.NewLibrary);
			m_Browser.ExpandedGroup.AddShape(new NRectangleShape(new NRectangleF(0, 0, 30, 20)));
			ListView items = (ListView)m_Browser.Controls[0];
			for (int i = 0; i < ids.Length; i++)
			{
				Assert.True(Run(ids[i]));
				Assert.Equal(styles[i], m_Browser.ViewStyle);
				Assert.Equal(views[i], items.View);
				Assert.Equal(imageSizes[i], items.LargeImageList.ImageSize.Width);
				// IconsOnly shows no item text; every other style shows the type name.
				Assert.Equal(i == 0 ? "" : "NRectangleShape", items.Items[0].Text);
				// Exactly the command of the current style is checked.
				Assert.Equal(ids.Select(id => id == ids[i]), ids.Select(id => m_Controller.GetCommand(id).Checked));
			}
		}

		[Fact]
		public void SubmenusListTheirChildCommandsInAMenu()
		{
			// A submenu command creates a menu item whose drop-down holds one item per child
			// command.
			ToolStripMenuItem spacing = (ToolStripMenuItem)m_Controller.GetCommand(DiagramCommandIds.SubmenuSpacing).CreateUICommand();
			Assert.Equal("Spacing", spacing.Text);
			Assert.Equal(new[] { "Make horizontal spacing equal", "Increase horizontal spacing", "Decrease horizontal spacing", "Remove horizontal spacing",
				"Make vertical spacing equal", "Increase vertical spacing", "Decrease vertical spacing", "Remove vertical spacing" },
				spacing.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

			// ids the controller has no command for are left out
			ToolStripMenuItem align = (ToolStripMenuItem)m_Controller.GetCommand(DiagramCommandIds.SubmenuAlign).CreateUICommand();
			// Of the alignment ids only Align tops has a command here, and grouping has none.
			Assert.Equal(new[] { "Align tops" }, align.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
			Assert.Empty(((ToolStripMenuItem)m_Controller.GetCommand(DiagramCommandIds.SubmenuGrouping).CreateUICommand()).DropDownItems);

			// opening the menu enables its items; a click runs the command
			m_View.Selection.Nodes.Remove(B);
			m_View.Selection.Nodes.Remove(C);
			MenuStrip strip = new MenuStrip();
			strip.Items.Add(align);
			m_Form.Controls.Add(strip);
			// Opening the drop-down refreshes its items: with only A selected, alignment is off.
			align.ShowDropDown();
			Assert.False(align.DropDownItems[0].Enabled);
			align.HideDropDown();
			m_View.Selection.Select(B);
			align.ShowDropDown();
			Assert.True(align.DropDownItems[0].Enabled);
			align.DropDownItems[0].PerformClick();
			// The click aligns B's top to A's 10.
			Assert.Equal(10f, B.Bounds.Y);
		}

		[Fact]
		public void OptionsDialogShowsTheViewsSelectionModesAndOkStoresThemCancelDoesNot()
		{
			m_View.Selection.AnchorMode = SelectionAnchorMode.LastSelected;
			// With LastSelected the anchor is C, the last of A, B and C to be selected.
			Assert.Same(C, m_View.Selection.AnchorNode);
			// Cancel runs first so the view is still in Multiple mode when that run checks it;
			// after OK the mode is Single.
			foreach (bool ok in new[] { false, true })
			{
				NOptionsDialog dialog = new NOptionsDialog();
				dialog.Categories.Add(new NDrawingViewOptionsCategory(m_View));
				string shown = null;
				// The tick reads what the dialog shows, switches the mode to Single and closes
				// with the chosen button.
				OnDialog("NOptionsDialog", form =>
				{
					NDrawingViewOptionsCategory category = (NDrawingViewOptionsCategory)((PropertyGrid)Find(form, "PropertyGrid")).SelectedObject;
					shown = ((ListView)Find(form, "CategoriesListView")).Items[0].Text + " " + category.SelectionMode + " " + category.AnchorMode;
					category.SelectionMode = DiagramSelectionMode.Single;
					((IButtonControl)Find(form, ok ? "OKBtn" : "CancelBtn")).PerformClick();
				});
				// ShowDialog blocks until the timer's click closes it.
				Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, dialog.ShowDialog());
				Assert.Equal("View Multiple LastSelected", shown);
				Assert.Equal(ok ? DiagramSelectionMode.Single : DiagramSelectionMode.Multiple, m_View.Selection.Mode);
				dialog.Dispose();
			}
			// Single mode keeps the first node only
			Assert.Equal(new object[] { A }, m_View.Selection.Nodes.Cast<object>());
		}
	}
}
