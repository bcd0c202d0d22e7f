using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Nevron.Dom;
using Nevron.Utility;
using Nevron.UI.WinForm.Controls;

namespace Nevron.Editors
{
	#region NMoveDownCommand
	/// <summary>
	/// A command that moves the node dowm.
	/// </summary>
	[NIcon("Framework.DownArrow.ico")]
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class NMoveDownCommand : DomTreeEditorCommand
	{
		#region Constructor
		public NMoveDownCommand() : base(NWDTEditorStrings.MoveDown)
		{}
		#endregion

		#region Overrides
		/// <summary>
		/// Determines whether this instance can be executed on the specified info.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can execute the specified info; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanExecute(ref DomTreeCommandInfo info)
		{
			// The toolbar is refreshed with no selection, so a null selection has to disable the
			// command rather than throw.
			TreeNode selectedNode = info.TreeView.SelectedNode;
			if (selectedNode == null)
				return false;

			// A root tree node has no parent and no siblings to swap with, so it cannot move.
			TreeNode parentNode = selectedNode.Parent;
			if (parentNode == null)
				return false;

			int index = parentNode.Nodes.IndexOf(selectedNode);

			// Only a node that is not already last among its siblings can move down; for three
			// siblings, indices 0 and 1 qualify.
			return index < parentNode.Nodes.Count - 1;
		}
		/// <summary>
		/// Executes the command by using the specified info object.
		/// </summary>
		/// <param name="info">Info object, hosting all information needed to execute the command.</param>
		public override void Execute(ref DomTreeCommandInfo info)
		{
			TreeNode selectedNode = info.TreeView.SelectedNode;
			// Relies on CanExecute having passed and on every tree node carrying its DOM node in
			// Tag; a null selection or Tag throws here.
			INNode selectedDomNode = (INNode)selectedNode.Tag;

			// The DOM parent is cast with "as", so a parent that is not an INNodeComposite leaves
			// this null and the next call throws.
			INNodeComposite parentDomNode = selectedDomNode.ParentNode as INNodeComposite;

			TreeNode parentTreeNode = selectedNode.Parent;

			// Indices are read separately from the DOM and from the tree, so the move stays right
			// only while both list the children in the same order.
			int index = parentDomNode.IndexOfChild(selectedDomNode);

			// Now set the index of the DOM node 
			parentDomNode.SetChildIndex(selectedDomNode, index + 1);
			
			// Now do the tree node
			index = parentTreeNode.Nodes.IndexOf(selectedNode);
			// Removing before inserting keeps index + 1 valid: with siblings A, B, C and B
			// selected, B is removed from 1 and reinserted at 2, giving A, C, B.
			parentTreeNode.Nodes.RemoveAt(index);
			parentTreeNode.Nodes.Insert(index + 1, selectedNode);
			
			// Select the node
			info.TreeView.SelectedNode = selectedNode;
			// Removing the node from the tree drops the selection, so it is reselected and focus
			// returned to the tree for the next click.
			info.TreeView.Focus();
		}
		#endregion
	}
	#endregion

	#region NMoveUpCommand
	/// <summary>
	/// A command that moves the node up.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	[NIcon("Framework.UpArrow.ico")]
	public class NMoveUpCommand : DomTreeEditorCommand
	{
		#region Constructor
		public NMoveUpCommand() : base(NWDTEditorStrings.MoveUp)
		{ }
		#endregion

		#region Overrides
		/// <summary>
		/// Determines whether this instance can be executed on the specified info.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can execute the specified info; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanExecute(ref DomTreeCommandInfo info)
		{
			// A null selection disables the command while the toolbar refreshes.
			TreeNode selectedNode = info.TreeView.SelectedNode;
			if (selectedNode == null)
				return false;

			TreeNode parentNode = selectedNode.Parent;
			if (parentNode == null)
				return false;

			int index = parentNode.Nodes.IndexOf(selectedNode);

			// The first sibling has no earlier position to move to.
			return index > 0;
		}
		/// <summary>
		/// Executes the command by using the specified info object.
		/// </summary>
		/// <param name="info">Info object, hosting all information needed to execute the command.</param>
		public override void Execute(ref DomTreeCommandInfo info)
		{
			TreeNode selectedNode = info.TreeView.SelectedNode;
			INNode selectedDomNode = (INNode)selectedNode.Tag;

			INNodeComposite parentDomNode = selectedDomNode.ParentNode as INNodeComposite;

			TreeNode parentTreeNode = selectedNode.Parent;

			// The DOM order is changed first and the tree mirrors it; both must hold the same
			// sibling order.
			int index = parentDomNode.IndexOfChild(selectedDomNode);

			// Now set the index of the DOM node 
			parentDomNode.SetChildIndex(selectedDomNode, index - 1);

			// Now do the tree node
			index = parentTreeNode.Nodes.IndexOf(selectedNode);
			parentTreeNode.Nodes.RemoveAt(index);
			// After removal from index i the node goes back at i - 1; with A, B, C and C selected,
			// the result is A, C, B.
			parentTreeNode.Nodes.Insert(index - 1, selectedNode);

			// Select the node
			info.TreeView.SelectedNode = selectedNode;
			info.TreeView.Focus();
		}
		#endregion
	}
	#endregion

	#region NWDTNodeNewCommand
	/// <summary>
	/// Base class for all new instance commands.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public abstract class NWDTNodeNewCommand : DomTreeInsertCommand
	{
		#region Fields
		protected NTypeInstanceInfoCollection m_Collection;
		#endregion
	
		#region Constructor
		public NWDTNodeNewCommand(string tooltipText) : base(tooltipText)
		{}
		public NWDTNodeNewCommand(string tooltipText, NTypeInstanceInfoCollection collection) : base(tooltipText)
		{
			m_Collection = collection;
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Returns null when the user cancels, and also when OK is pressed with nothing selected in
		/// the list.
		/// </summary>
		public override INNode CreateNewNode()
		{
			using (NCreateObjectInstanceForm form = new NCreateObjectInstanceForm(m_Collection))
			{
				form.Text = this.TooltipText;

				if (form.ShowDialog() == DialogResult.Cancel)
					return null;

				// Throws InvalidCastException if the chosen type does not implement INNode.
				return (INNode)form.NewObject;
			}
		}
		#endregion
	}
	#endregion

	#region NDomTreeEditorUC
	/// <summary>
	/// A general DOM tree browser with lots of features for editing the DOM tree.
	/// </summary>
	public class NDomTreeEditorUC : NBrowserEditorUC
	{
		#region Fields
		public NDomTreeBrowserUC DomTreeBrowserUC;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public NDomTreeEditorUC()
		{
			InitializeComponent();

			// Hook up the command builder
			this.DomEditorCommandBuilder = new NDefaultNodeEditorCommandBuilder();

			// Commands run only through the toolbar; this handler links a clicked button to its
			// command.
			this.DomCommandToolbar.CommandClick += new CommandEventHandler(OnToolbarCommandClick);

			// Bring to front by default in order to resist the docking in VS
			this.DomTreeBrowserUC.BringToFront();
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the <see cref="Nevron.Dom.INNode">INNode</see> that is being edited.
		/// </summary>
		/// <value>The <see cref="Nevron.Dom.INNode">INNode</see> that 
		/// is being edited</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode Node
		{
			get
			{
				return this.DomTreeBrowserUC.Node;
			}
			set
			{
				this.DomTreeBrowserUC.Node = value;
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="Nevron.Dom.INNode">INNode</see> which is currently selected.
		/// </summary>
		/// <value>The <see cref="Nevron.Dom.INNode">INNode</see> which is currently 
		/// selected.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode SelectedNode
		{
			get
			{
				return this.DomTreeBrowserUC.SelectedNode;
			}
			set
			{
				this.DomTreeBrowserUC.SelectedNode = value;
			}
		}
		#endregion

		#region Events
		public event EventHandler SelectedObjectChanged;
		#endregion

		#region Overrides
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.DomTreeBrowserUC = new Nevron.Editors.NDomTreeBrowserUC();
			
			this.SuspendLayout();
			
			this.DomTreeBrowserUC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DomTreeBrowserUC.Location = new System.Drawing.Point(0, 0);
			this.DomTreeBrowserUC.Name = "DomTreeBrowserUC";
			this.DomTreeBrowserUC.Size = new System.Drawing.Size(240, 344);
			this.DomTreeBrowserUC.TabIndex = 0;
			// Hook up to the node selected event
			this.DomTreeBrowserUC.SelectedObjectChanged += new EventHandler(OnDomTreeBrowserUCSelectedObjectChanged);
			
			this.Controls.Add(this.DomTreeBrowserUC);
			
			this.Name = "NDomTreeEditorUC";
			this.Size = new System.Drawing.Size(240, 344);
			this.Load += new System.EventHandler(this.NDomTreeEditorUC_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Implementation
		private void UpdateCommandsState()
		{
			// One execution info, built from the browser's current tree, is shared by all commands
			// so each sees the same selection.
			DomTreeCommandInfo executionInfo = new DomTreeCommandInfo(this.DomTreeBrowserUC.DomTreeNodeBuilder, this.DomTreeBrowserUC.DomTreeView);

			// Update tool-bar commands
			for (int i = 0; i < m_Commands.Count; i++)
			{
				DomTreeEditorCommand command = (DomTreeEditorCommand)m_Commands[i];

				// Assumes m_ToolbarCommands holds one button per command in the same order as
				// m_Commands.
				m_ToolbarCommands[i].Enabled =  command.CanExecute(ref executionInfo);
			}
		}
		private void OnToolbarCommandClick(object sender, CommandEventArgs e)
		{
			DomTreeCommandInfo executionInfo = new DomTreeCommandInfo(this.DomTreeBrowserUC.DomTreeNodeBuilder, this.DomTreeBrowserUC.DomTreeView);
			
			int index;
			for (index = 0; index < m_Commands.Count; index++)
			{
				// Buttons are matched by reference to find the command at the same index.
				if (m_ToolbarCommands[index] == e.Command)
				{
					DomTreeEditorCommand command = (DomTreeEditorCommand)m_Commands[index];
					
					// CanExecute is checked again because the selection may have changed since the
					// buttons were last enabled.
					if (command.CanExecute(ref executionInfo))
						command.Execute(ref executionInfo);
				}
			}
			
			// A move or delete changes which commands apply, so their enabled state is
			// recalculated after every click.
			UpdateCommandsState();
		}
		#endregion

		#region Event Handlers
		private void OnDomTreeBrowserUCSelectedObjectChanged(object sender, EventArgs e)
		{
			// Button states are refreshed before listeners are told, so handlers see an up-to-date
			// toolbar.
			this.UpdateCommandsState();

			// Notify the listeners
			if (this.SelectedObjectChanged != null)
				this.SelectedObjectChanged(sender, e);
		}
		private void NDomTreeEditorUC_Load(object sender, System.EventArgs e)
		{
			// The buttons start disabled until this first check against the initial tree.
			this.UpdateCommandsState();
		}
		#endregion
	}
	#endregion

	#region NDefaultNodeEditorCommandBuilder
	/// <summary>
	/// Builds the commands for the NDomTreeEditorUC class.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class NDefaultNodeEditorCommandBuilder : DomEditorCommandBuilder
	{
		#region Constructor
		public NDefaultNodeEditorCommandBuilder()
		{
			// The order added here sets the order of the toolbar buttons and their matching
			// commands.
			this.AddCommand(new DomTreeDeleteCommand());
			this.AddCommand(new NMoveUpCommand());
			this.AddCommand(new NMoveDownCommand());
		}
		#endregion
	}
	#endregion
}
