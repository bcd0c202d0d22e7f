// The short example: a form with a drawing view and a library browser joined by the diagram
// controller, on a document with three shapes. Menus: Edit (align, center, spacing, size),
// Layout (the layout dialogs), Library (new, open, save, close, view styles).
// Run with csharp (see README): click a shape to select it, Ctrl+click to add one.
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Diagram.WinForm.Components;
using Nevron.GraphicsCore;

var document = new NDrawingDocument();
foreach (var r in new[] { new NRectangleF(40, 40, 120, 50), new NRectangleF(220, 120, 100, 70), new NRectangleF(400, 80, 140, 40) })
{
	var shape = new NRectangleShape(r);
	shape.Labels.DefaultLabel.Text = "Shape " + document.ActiveLayer.ChildrenCount(null);
	document.ActiveLayer.AddChild(shape);
}

var form = new Form { Text = "Diagram", Width = 900, Height = 600 };
var view = new NDrawingView { Dock = DockStyle.Fill };
var browser = new NLibraryBrowser { Dock = DockStyle.Left, Width = 200 };
view.Document = document;
var controller = new NDiagramUIController(view, browser);

var menu = new MenuStrip();
var edit = new ToolStripMenuItem("Edit");
foreach (int id in new[] { DiagramCommandIds.SubmenuAlign, DiagramCommandIds.SubmenuCenter, DiagramCommandIds.SubmenuSpacing, DiagramCommandIds.SubmenuSize })
	edit.DropDownItems.Add((ToolStripItem)controller.GetCommand(id).CreateUICommand());
var layout = new ToolStripMenuItem("Layout");
foreach (int id in new[] { DiagramCommandIds.ShowTreeLayoutDialog, DiagramCommandIds.ShowTableLayoutDialog, DiagramCommandIds.ShowForceDirectedLayoutDialog })
	layout.DropDownItems.Add(controller.CreateMenuItem(controller.GetCommand(id)));
var library = new ToolStripMenuItem("Library");
var libraryMenu = new ContextMenuStrip();
foreach (int id in new[] { DiagramCommandIds.NewLibrary, DiagramCommandIds.OpenLibrary, DiagramCommandIds.SaveLibrary, DiagramCommandIds.CloseLibrary,
	DiagramCommandIds.LibraryViewStyleIconsOnly, DiagramCommandIds.LibraryViewStyleIconsAndNames, DiagramCommandIds.LibraryViewStyleIconsAndDetails,
	DiagramCommandIds.LibraryViewStyleList, DiagramCommandIds.LibraryViewStyleThumbnails })
{
	library.DropDownItems.Add(controller.CreateMenuItem(controller.GetCommand(id)));
	libraryMenu.Items.Add(controller.CreateMenuItem(controller.GetCommand(id)));
}
// menus show the commands' current enabled and checked state when they open
foreach (var top in new[] { edit, layout, library })
	top.DropDownOpening += (s, e) => controller.UpdateMenuItems(((ToolStripMenuItem)s).DropDownItems);
libraryMenu.Opening += delegate { controller.UpdateMenuItems(libraryMenu.Items); };
menu.Items.AddRange(new ToolStripItem[] { edit, layout, library });
browser.ContextMenuStrip = libraryMenu;

// a library with copies of the shapes' geometry
var group = browser.NewEmptyLibraryGroup("Basic shapes");
group.AddShape(new NRectangleShape(new NRectangleF(0, 0, 60, 40)));
group.AddShape(new NRectangleShape(new NRectangleF(0, 0, 40, 40)));
group.Active = true;

form.Controls.Add(view);
form.Controls.Add(browser);
form.Controls.Add(menu);
form.MainMenuStrip = menu;
Application.Run(form);
