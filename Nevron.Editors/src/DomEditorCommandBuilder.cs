namespace Nevron.Editors
{
	using System.Collections;
	using System.ComponentModel;

	#region class DomEditorCommandBuilder

	///////////////////////////////////////////////////////////////////////////
	// Class DomEditorCommandBuilder
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class DomEditorCommandBuilder : NTypeImageList
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DomEditorCommandBuilder() : base()
		{
			// Create new ArrayList
			m_Commands = new ArrayList();
		}

		#endregion

		#region Public Properties and Methods

		////////// Commands
		/// <summary>
		/// Summary description for Commands.
		/// </summary>
		public ArrayList Commands
		{
			// Returns the live list, so callers that change it alter the builder's commands
			// directly.
			get
			{
				return m_Commands;
			}
		}

		////////// ClearCommands
		/// <summary>
		/// Summary description for ClearCommands.
		/// </summary>
		public void ClearCommands()
		{
			// Clearing after the builder was assigned to an editor does not update that editor's
			// toolbar until the builder is assigned again.
			m_Commands.Clear();
		}
		
		////////// InsertCommand
		/// <summary>
		/// Summary description for InsertCommands.
		/// </summary>
		public void InsertCommand(int index, DomEditorCommand command)
		{
			// Insert at index
			m_Commands.Insert(index, command);
		}

		////////// AddCommand
		/// <summary>
		/// Summary description for AddCommand.
		/// </summary>
		public void AddCommand(DomEditorCommand command)
		{
			// Command order sets the toolbar button order, and editors match buttons to commands
			// by index.
			m_Commands.Add(command);
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// List of commands.
		/// </summary>
		protected ArrayList m_Commands;

		#endregion
	}

	#endregion

	#region class DomListEditorCommandBuilder

	///////////////////////////////////////////////////////////////////////////
	// Class DomListEditorCommandBuilder
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DomListEditorCommandBuilder : DomEditorCommandBuilder
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DomListEditorCommandBuilder() : base()
		{
			// Basic commands
			AddCommand(new DomListAddCommand());
			// Added after Add, so Move Up is the second toolbar button.
			AddCommand(new DomListMoveUpCommand());
			// Move Down comes last; UpdateCommandsState and OnCommandClick rely on the same index
			// order.
			AddCommand(new DomListMoveDownCommand());
		}

		#endregion
	}

	#endregion
}
