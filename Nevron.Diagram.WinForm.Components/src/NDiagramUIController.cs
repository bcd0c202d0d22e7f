using System;
using System.Collections;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// Joins the diagram commands to a drawing view and a library browser: it creates one
	/// instance of each command and hands itself to it, makes the UI commands for them
	/// (toolbar commands, menu items and menus built from the menu commands' id lists), keeps
	/// those enabled and checked, and runs the commands.
	/// </summary>
	public class NDiagramUIController
	{
		public NDiagramUIController(NDrawingView view, NLibraryBrowser libraryBrowser)
		{
			m_View = view;
			m_LibraryBrowser = libraryBrowser;
			// a click may change the selection
			if(view != null)
				view.MouseUp += delegate { UpdateUICommands(); };
			NDiagramCommand[] commands = new NDiagramCommand[] {
				new NAlignTopsCommand(), new NCenterInDocumentHorizontallyCommand(), new NCenterInDocumentVerticallyCommand(),
				new NMakeHorizontalSpacingEqualCommand(), new NIncreaseHorizontalSpacingCommand(), new NDecreaseHorizontalSpacingCommand(), new NRemoveHorizontalSpacingCommand(),
				new NMakeVerticalSpacingEqualCommand(), new NIncreaseVerticalSpacingCommand(), new NDecreaseVerticalSpacingCommand(), new NRemoveVerticalSpacingCommand(),
				new NMakeSameWidthCommand(), new NMakeSameHeightCommand(), new NMakeSameSizeCommand(), new NSizeToGridCommand(),
				new NShowTreeLayoutDialogCommand(), new NShowTableLayoutDialogCommand(), new NShowForceDirectedLayoutDialogCommand(),
				new NNewLibraryCommand(), new NOpenLibraryCommand(), new NSaveLibraryCommand(), new NCloseLibraryCommand(),
				new NLibraryViewStyleIconsOnlyCommand(), new NLibraryViewStyleIconsAndNamesCommand(), new NLibraryViewStyleIconsAndDetailsCommand(),
				new NLibraryViewStyleListCommand(), new NLibraryViewStyleThumbnailsCommand(),
				new NSubmenuAlignCommand(), new NSubmenuCenterCommand(), new NSubmenuCompositionCommand(), new NSubmenuGroupingCommand(), new NSubmenuNudgeCommand(),
				new NSubmenuOperationsCommand(), new NSubmenuOrderCommand(), new NSubmenuRotateOrFlipCommand(), new NSubmenuSizeCommand(), new NSubmenuSpacingCommand() };
			foreach(NDiagramCommand command in commands)
			{
				command.m_UIController = this;
				m_Commands[command.Id] = command;
			}
		}

		/// <summary>
		/// The view's document (null without a view).
		/// </summary>
		public NDrawingDocument Document
		{
			get { return m_View == null ? null : m_View.Document as NDrawingDocument; }
		}
		/// <summary>
		/// The command with the id (null if the controller has none).
		/// </summary>
		public NDiagramCommand GetCommand(int id)
		{
			return (NDiagramCommand)m_Commands[id];
		}
		/// <summary>
		/// Runs the command if it is enabled, then updates the UI commands; false if disabled.
		/// </summary>
		public bool Execute(NDiagramCommand command)
		{
			if(command == null || !command.Enabled)
				return false;
			command.Execute();
			UpdateUICommands();
			return true;
		}
		/// <summary>
		/// Runs the command a toolbar command made by CreateUICommand stands for (a toolbar's
		/// CommandClick handler calls this).
		/// </summary>
		public bool Execute(NCommand uiCommand)
		{
			return Execute((NDiagramCommand)m_UICommands[uiCommand]);
		}
		/// <summary>
		/// A toolbar command (text, tooltip, enabled state) for the command.
		/// </summary>
		public object CreateUICommand(NDiagramCommand command)
		{
			NCommand uiCommand = new NCommand();
			uiCommand.Properties.Text = command.Text;
			uiCommand.Properties.TooltipText = command.TooltipText;
			uiCommand.Enabled = command.Enabled;
			m_UICommands[uiCommand] = command;
			return uiCommand;
		}
		/// <summary>
		/// A menu item with a submenu of the menu command's child commands, in the order of its
		/// ids (ids the controller has no command for are left out; menu commands give nested
		/// submenus). Opening the submenu enables and checks its items.
		/// </summary>
		public object CreateMenuUICommand(NDiagramMenuCommand command)
		{
			ToolStripMenuItem menu = CreateMenuItem(command);
			foreach(int id in command.Items)
			{
				NDiagramCommand child = GetCommand(id);
				if(child is NDiagramMenuCommand)
					menu.DropDownItems.Add((ToolStripItem)CreateMenuUICommand((NDiagramMenuCommand)child));
				else if(child != null)
					menu.DropDownItems.Add(CreateMenuItem(child));
			}
			menu.DropDownOpening += delegate { UpdateMenuItems(menu.DropDownItems); };
			return menu;
		}
		/// <summary>
		/// A menu item that runs the command when clicked.
		/// </summary>
		public ToolStripMenuItem CreateMenuItem(NDiagramCommand command)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(command.Text);
			item.ToolTipText = command.TooltipText;
			item.Tag = command;
			item.Enabled = command.Enabled;
			item.Checked = command.Checked;
			if(command.Shortcut != null)
				item.ShortcutKeys = command.Shortcut.Keys;
			if(!(command is NDiagramMenuCommand))
				item.Click += delegate { Execute(command); };
			return item;
		}
		/// <summary>
		/// Enables and checks menu items made by CreateMenuItem as their commands say (a menu
		/// calls this when it opens).
		/// </summary>
		public void UpdateMenuItems(ToolStripItemCollection items)
		{
			foreach(ToolStripItem item in items)
			{
				NDiagramCommand command = item.Tag as NDiagramCommand;
				if(command == null)
					continue;
				item.Enabled = command.Enabled;
				((ToolStripMenuItem)item).Checked = command.Checked;
			}
		}
		/// <summary>
		/// Enables the toolbar commands as their commands allow.
		/// </summary>
		public void UpdateUICommands()
		{
			foreach(DictionaryEntry entry in m_UICommands)
				((NCommand)entry.Key).Enabled = ((NDiagramCommand)entry.Value).Enabled;
		}

		internal NDrawingView m_View;
		internal NLibraryBrowser m_LibraryBrowser;
		internal Hashtable m_Commands = new Hashtable();
		internal Hashtable m_UICommands = new Hashtable();
	}
}
