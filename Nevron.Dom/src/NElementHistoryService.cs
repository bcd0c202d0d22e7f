using System;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// An abstract base class for all history manger services.
	/// </summary>
	public abstract class NElementHistoryService : NService
	{
		#region Constructors
		/// <summary>
		/// Default constructor. The History manger service with be started automatically.
		/// </summary>
		public NElementHistoryService()
			: 
			base(NFR.ServiceElementHistory, true)
		{
			// Creates the three empty stacks and the default depth of 100; any method that touches
			// a stack needs this to have run first.
			Initialize();
		}
		/// <summary>
		/// Constructs the history manager with a specified name and started status.
		/// </summary>
		/// <param name="name">Service name</param>
		/// <param name="started">Should the service start it self automatically</param>
		public NElementHistoryService(string name, bool started)
			: 
			base(name, started)
		{
			// Same setup as the default constructor, so both paths start with empty stacks and
			// MaxUndoLevels at 100.
			Initialize();
		}
		#endregion

		#region History Overrides
		// the abstract methods that the history manger service uses to get an element using its id
		/// <summary>
		/// Retrieves an element out of this history manager using a provided unique id. 
		/// </summary>
		/// <param name="uid">the unique of the element that will be retrieved.</param>
		/// <returns>The element with the provided uid, and NULL if such element is not
		/// found.</returns>
		public abstract INElement GetElementFromUniqueId(Guid uid);
		#endregion
		
		#region Public Events
		// define the public events
		private EventHandler m_OperationRecordingRequested;
		/// <summary>
		/// The events use explicit backing delegates, so the On* methods can raise them and derived
		/// classes can override those methods.
		/// </summary>
		public event EventHandler OperationRecordingRequested
		{
			add{ m_OperationRecordingRequested += value; }
			remove{ m_OperationRecordingRequested -= value; }
		}
		private EventHandler m_OperationRecorded;
		public event EventHandler OperationRecorded
		{
			add{ m_OperationRecorded += value; }
			remove{ m_OperationRecorded -= value; }
		}

		private EventHandler m_UndoExecuted;
		public event EventHandler UndoExecuted
		{
			add{ m_UndoExecuted += value; }
			remove{ m_UndoExecuted -= value; }
		}
		private EventHandler m_RedoExecuted;
		public event EventHandler RedoExecuted
		{
			add{ m_RedoExecuted += value; }
			remove{ m_RedoExecuted -= value; }
		}
		private EventHandler m_TransactionStarted;
		public event EventHandler TransactionStarted
		{
			add{ m_TransactionStarted += value; }
			remove{ m_TransactionStarted -= value; }
		}
		private EventHandler m_TransactionRolledback;
		public event EventHandler TransactionRolledback
		{
			add{ m_TransactionRolledback += value; }
			remove{ m_TransactionRolledback -= value; }
		}
		private EventHandler m_TransactionCommitted;
		/// <summary>
		/// The public event is spelled TransactionCommited, and subscribers must use that name; it
		/// is backed by m_TransactionCommitted.
		/// </summary>
		public event EventHandler TransactionCommited
		{
			add{ m_TransactionCommitted += value; }
			remove{ m_TransactionCommitted -= value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Dumps the two stacks to the specified list boxes
		/// </summary>
		public virtual void DumpToListBoxes( ListBox undoList, ListBox redoList )
		{
            if (undoList == null)
                throw new ArgumentNullException("undoList");

            if (redoList == null)
                throw new ArgumentNullException("redoList");

			undoList.Items.Clear();
			// Items are listed in the order NOperationStack enumerates them, and each shows only
			// its Description.
			foreach ( NOperation operation in m_UndoStack )
				undoList.Items.Add( operation.Description );

			redoList.Items.Clear();
			foreach ( NOperation operation in m_RedoStack )
				redoList.Items.Add( operation.Description );
		}
		/// <summary>
		/// Dumps the two stacks to the specified tree views
		/// </summary>
		public virtual void DumpToTrees( TreeView undoTree, TreeView redoTree )
		{
            if (undoTree == null)
                throw new ArgumentNullException("undoTree");

            if (redoTree == null)
                throw new ArgumentNullException("redoTree");

			// build the undo tree
			undoTree.Nodes.Clear();
			// Each stack goes under one fixed root node, and each operation adds its own subtree,
			// so a transaction shows its operations as children.
			TreeNode rootUndo = new	TreeNode("UndoCommands");
			undoTree.Nodes.Add( rootUndo );

			foreach ( NOperation operation in m_UndoStack )
				operation.ToTreeNode( rootUndo );

			// build the redo tree
			redoTree.Nodes.Clear();
			TreeNode rootRedo = new TreeNode("RedoCommands");
			redoTree.Nodes.Add( rootRedo );

			foreach ( NOperation operation in m_RedoStack )
				operation.ToTreeNode( rootRedo );
		}
		/// <summary>
		/// Returns whether this history manager can redo the last changed made
		/// </summary>
		public virtual bool CanRedo()
		{
			// A stopped or paused service refuses redo outright, even when the redo stack holds
			// operations.
			if ( Status != ServiceStatus.Started )
				return false;

			// This blocks re-entry: an operation that triggers another undo or redo while it runs
			// gets false here.
			if ( IsUndoingOrRedoing )
				return false;

			// No redo is allowed while a transaction is open, because the half-built transaction
			// is not yet on the undo stack.
			if ( ( m_RedoStack.Count == 0 ) || ( m_TransactionStack.Count > 0 ) )
				return false;

			return true;
		}
		/// <summary>
		/// Returns whether this history manager can undo the last changed made
		/// </summary>
		public virtual bool CanUndo()
		{
			// The same guards as CanRedo: the service must be started, idle, and outside any
			// transaction.
			if ( Status != ServiceStatus.Started )
				return false;

			if ( IsUndoingOrRedoing )
				return false;

			// An open transaction blocks undo, so its recorded operations cannot get out of order
			// with the undo stack.
			if ( ( m_UndoStack.Count == 0 ) || ( m_TransactionStack.Count > 0 ) )
				return false;

			return true;
		}
		/// <summary>
		/// Returns whether the history manager can record an operation
		/// </summary>
		public virtual bool CanRecord()
		{
			// Recording is refused while an operation is undone or redone, so the changes that
			// replay makes are not recorded again as new history.
			if ( Status != ServiceStatus.Started )
				return false;

			if ( IsUndoingOrRedoing )
				return false;

			return true;
		}

		// undo, redo operations
		/// <summary>
		/// Attempts an undo operation and returns whether that operation succeeded.
		/// </summary>
		public virtual bool Undo()
		{
			// return if we cannot undo
			if ( !CanUndo() )
				return false;

			// Any failure resets the whole service through Restart; the popped operation is then
			// lost, and no UndoExecuted event fires.
			try 
			{
				// Undo the last operation
				m_IsUndoing = true;
				// The operation is popped before Undo runs, so if Undo throws it is on neither
				// stack.
				NOperation operation = m_UndoStack.Pop();
				operation.Undo( this );
				// The undone operation moves to the redo stack, where Redo can apply it again in
				// reverse order.
				m_RedoStack.Push( operation );
				// This flag is only cleared on success; on failure the Restart in the catch block
				// has to reset it.
				m_IsUndoing = false;
			}
			catch (Exception)
			{
				Restart();
				return false;
			}

			// Raised outside the try block, so handler exceptions reach the caller and do not
			// trigger Restart.
			OnUndoExecuted();
			return true;
		}
		/// <summary>
		/// Attempts an redo operation and returns whether that operation succeeded.
		/// </summary>
		public virtual bool Redo()
		{
			// return if we cannot redo
			if ( !CanRedo() )
				return false;

			// This mirrors Undo: any exception restarts the service and returns false without
			// raising RedoExecuted.
			try 
			{
				// redo the last undone operation
				m_IsRedoing = true;
				NOperation operation = m_RedoStack.Pop();
				operation.Redo( this );
				m_UndoStack.Push( operation );
				// A redo adds to the undo stack, so the depth limit is applied again here; Undo
				// does not apply it to the redo stack.
				m_UndoStack.EnforceDepth( m_MaxUndoLevels );
				m_IsRedoing = false;
			}
			catch (Exception)
			{
				Restart();
				return false;
			}

			OnRedoExecuted();
			return true;
		}

		// methods used for recording operations:
		// Recording on an element level
		// Element property change
		/// <summary>
		/// Records a change in one of an element's properties
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="element">the element to record the change in</param>
		/// <param name="propertyName">the property that has changed</param>
		public virtual void RecordElementPropertyChange( string desc, INElement element, string propertyName )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The constructor captures the property's current value, so this must be called before
			// the property changes.
			NElementPropertyChangeOperation propertyChangeOperation = new NElementPropertyChangeOperation( desc, element, propertyName );
			RecordOperation( propertyChangeOperation );
		}

		// Element state change
		/// <summary>
		/// Records a change of an element's state
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="element">the element for which the state has changed</param>
		/// <param name="hint">a hint string specifying a certain state characteristics</param>
		public virtual void RecordElementStateChange( string desc, INElement element, string hint )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// This overload clones the whole element now, and that snapshot is what a later replay
			// restores.
			NElementStateChangeOperation stateChangeOperation = new NElementStateChangeOperation( desc, element, hint );
			RecordOperation( stateChangeOperation );		
		
		}
		/// <summary>
		/// Records a change of the specified fields of an element
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="element">the element for which the state has changed</param>
		public virtual void RecordElementStateChange( string desc, INElement element, string[] fieldNames, string hint)
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// Only the named fields are copied, which costs less than cloning the whole element.
			NElementStateChangeOperation stateChangeOperation = new NElementStateChangeOperation( desc, element, fieldNames, hint);
			RecordOperation( stateChangeOperation );		
		}

		// Element action 
		/// <summary>
		/// Records an element action.
		/// </summary>
		public virtual void RecordElementAction( string desc, INElement element )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The operation keeps only the element's unique id; it is built and recorded the same
			// way as the others.
			NElementActionOperation elementActionOperation = new NElementActionOperation( desc, element );
			RecordOperation( elementActionOperation );		
		}

			
		// Recording on an attribute level
		// Attribute property change
		/// <summary>
		/// Records a change of an attribute's property
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="element">the element to which the attribute belongs</param>
		/// <param name="attributeName">name of the attribute</param>
		/// <param name="propertyName">the property that has changed</param>
		public virtual void RecordAttributePropertyChange( string desc, INElement element, string attributeName, string propertyName )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The current attribute property value is captured at this call, so record before
			// making the change.
			NAttributePropertyChangeOperation propertyChangeOperation = new NAttributePropertyChangeOperation( desc, element, attributeName, propertyName );
			RecordOperation( propertyChangeOperation );
		}

		// Attribute state change
		/// <summary>
		/// Records a change of an attribute's state
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="element">the element to which the attribute belongs</param>
		/// <param name="attributeName">name of the attribute</param>
		/// <param name="hint">a hint string specifying a certain state characteristics</param>
		public virtual void RecordAttributeStateChange( string desc,	INElement element, string attributeName, string hint )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The attribute's state is taken when this is called, not when the change happens.
			NAttributeStateChangeOperation stateChangeOperation = new NAttributeStateChangeOperation( desc, element, attributeName, hint );
			RecordOperation( stateChangeOperation );	
		}

		/// <summary>
		/// Records a change of an attribute's state
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="element">the element to which the attribute belongs</param>
		/// <param name="attributeName">name of the attribute</param>
		/// <param name="hint">a hint string specifying a certain state characteristics</param>
		public virtual void RecordAttributeStateChange( string desc,	INElement element, string attributeName, string[] fieldNames, string hint )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// Only the listed fields of the attribute are captured.
			NAttributeStateChangeOperation stateChangeOperation = new NAttributeStateChangeOperation( desc, element, attributeName, fieldNames, hint);
			RecordOperation( stateChangeOperation );	
		}

		// Attribute action 
		/// <summary>
		/// Records an element attribute action.
		/// </summary>
		public virtual void RecordAttributeAction( string desc, INElement element, string attributeName )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// This is recorded like the other attribute operations, and with no transaction open
			// it clears the redo stack.
			NAttributeActionOperation attributeActionOperation = new NAttributeActionOperation( desc, element, attributeName );
			RecordOperation( attributeActionOperation );	
		}


		// Recording on Composite level
		// Insert element 
		/// <summary>
		/// Records the insertion of an element at a given index in a element container.
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="composite">the composite on which the operation will be performed</param>
		/// <param name="element">the element to insert</param>
		/// <param name="index">the index at which the element to insert</param>
		public virtual void RecordInsertElement( string desc, INElementComposite composite, INElement element, int index )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The constructor clones the element, so changes made to it after recording are not in
			// the history.
			NInsertElementOperation insertElementOperation = new NInsertElementOperation ( desc, composite, element, index );
			RecordOperation( insertElementOperation );
		}

		// Remove element
		/// <summary>
		/// Records the removal of an element from a container.
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="composite">the composite from which the operation will be performed</param>
		/// <param name="element">the element to remove</param>
		public virtual void RecordRemoveElement( string desc, INElementComposite composite, INElement element )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The constructor reads the element's current index, so record before removing; once
			// removed, the index can no longer be found.
			NRemoveElementOperation removeElementOperation = new NRemoveElementOperation ( desc, composite, element );
			RecordOperation( removeElementOperation );
		}
		
		// Set element index
		/// <summary>
		/// Records the setting of an element's index in a container.
		/// </summary>
		/// <param name="desc">description of the operation</param>
		/// <param name="container">the container on which the operation will be performed</param>
		/// <param name="element">the element to set the index for</param>
		/// <param name="newIndex">the new index</param>
		public virtual void RecordSetElementIndex( string desc, INElementContainer container, INElement element, int newIndex )
		{
			// trigger an event so objects that want to update their data prior to change recording 
			// will do that in the event handler
			OnOperationRecordingRequested();

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// The constructor reads the current index, so record before reordering, or undo will
			// restore the wrong position.
			NSetElementIndexOperation countChange = new NSetElementIndexOperation( desc, container, element, newIndex );
			RecordOperation( countChange );
		
		}

		// method used to record a predefined operation
		/// <summary>
		/// Records a custom operation.
		/// </summary>
		/// <param name="operation">the operation object to record</param>
		public virtual void RecordOperation( NOperation operation )
		{
            // The null check runs before CanRecord, so a null operation throws even when recording
            // is disabled.
            if (operation == null)
                throw new ArgumentNullException("operation");

			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// Inside a transaction the operation only goes to the innermost transaction, and the
			// redo stack is left as it is until commit.
			if ( m_TransactionStack.Count > 0 )
			{
				// get the current transaction
				NTransaction transaction = m_TransactionStack.Peek() as NTransaction;

				// directly add the operation to the transaction's collection
				transaction.Operations.Add( operation );
			}
			else
			{
				// A new operation outside a transaction clears the redo stack, since the redone
				// branch would no longer line up. If the stack exceeds MaxUndoLevels, EnforceDepth
				// trims it.
				m_UndoStack.Push( operation );
				m_UndoStack.EnforceDepth( m_MaxUndoLevels );
				m_RedoStack.Clear();
			}
            
			// This also fires for operations added to an open transaction, not only for those
			// pushed onto the undo stack.
			OnOperationRecorded();
		}

		// methods used when we want to record a transaction (a group of operations)
		/// <summary>
		/// Starts an operation transaction.
		/// </summary>
		/// <param name="desc">transaction's description</param>
		public virtual void StartTransaction( string desc )
		{
			// if we can not record - return
			if ( !CanRecord() ) 
				return;

			// create a new transaction, and push it to the stack
			NTransaction transaction = new NTransaction( desc );
			// Transactions nest: the innermost one receives operations, and committing it records
			// it as one operation in the transaction beneath it.
			m_TransactionStack.Push( transaction );

			// If CanRecord is false, no transaction is pushed, so the matching Commit or Rollback
			// throws when no other transaction is open.
			OnStartTransaction();
		}
		/// <summary>
		/// Stops the previously started transaction and commits it to the undo stack. 
		/// If the transaction is empty, it won't be recorded. You cannot commit if you 
		/// haven't started recording a transaction.
		/// </summary>
		/// <returns>whether the transaction was successfully recorded to the undo stack.</returns>
		public virtual bool Commit()
		{
			// is we cannot record return false
			if ( !CanRecord() ) 
				return false;

			// if there is no a current operation - throw an exception
			if ( m_TransactionStack.Count == 0 )
				throw new InvalidOperationException("StartTransaction - Commit/Rollback pairs must match");

			// pop the last transaction and if it is not empty record it
			NTransaction transaction = (NTransaction) m_TransactionStack.Pop();
			// An empty transaction is dropped, but Commit still returns true and raises the commit
			// event.
			if ( transaction.Operations.Count > 0 )
				RecordOperation( transaction );

			// For a nested commit, RecordOperation has added the transaction to its parent, not to
			// the undo stack.
			OnCommit();
			return true;
		}

		/// <summary>
		/// Stops a previously started transaction and performs an undo on it (not recording it). 
		/// You cannot roll back if you haven't started recording a transaction.
		/// </summary>
		public virtual void Rollback()
		{
			// is we cannot record return
			if ( !CanRecord() ) 
				return;

			// if there is no a current operation - throw an exception
			if ( m_TransactionStack.Count == 0 )
				throw new InvalidOperationException("A transaction must have been started in order to roll it back");

			// pop the last transaction and perform an undo on it 
			NTransaction transaction = (NTransaction)m_TransactionStack.Pop();
			// The operations were applied live while recording, so rollback undoes them in
			// reverse; the transaction is not kept.
			try 
			{
				// Undo the last operation
				m_IsUndoing = true;
				// m_IsUndoing is set while the transaction is undone, so changes made during
				// rollback are not recorded as new operations.
				transaction.Undo( this );
				m_IsUndoing = false;
			}
			catch (Exception)
			{
				// On failure the whole history is reset, and unlike Undo this method still goes on
				// to raise the rollback event.
				Restart();
			}

			OnRollback();
		}

		#endregion

		#region Protected Event Trigger Methods
		/// <summary>
		/// Enables the event handlers to call 'RecordOperation' and record an operation. 
		/// Do not call 'RecordOperation', 'StartTransaction' or any of the 'RecordXXX' methods 
		/// before this method completes.
		/// </summary>
		protected virtual void OnOperationRecordingRequested()
		{
			// Event handlers may flush pending state and record operations of their own before the
			// caller's operation is captured.
			if ( m_OperationRecordingRequested != null )
				m_OperationRecordingRequested( this, null );
		}
		/// <summary>
		/// Called when an operation is recorded
		/// </summary>
		protected virtual void OnOperationRecorded()
		{
			if ( m_OperationRecorded != null )
				m_OperationRecorded( this, null );
		}

		/// <summary>
		/// Called after an opeartion is undone
		/// </summary>
		protected virtual void OnUndoExecuted()
		{
			if ( m_UndoExecuted != null )
				m_UndoExecuted( this, null );
		}
		/// <summary>
		/// Called after an operation is redone
		/// </summary>
		protected virtual void OnRedoExecuted()
		{
			if ( m_RedoExecuted != null )
				m_RedoExecuted( this, null );
		}
		/// <summary>
		/// Called after a transaction is started.
		/// </summary>
		protected virtual void OnStartTransaction()
		{
			if ( m_TransactionStarted != null )
				m_TransactionStarted( this, null );
		}
		/// <summary>
		/// Called after a transaction is commited.
		/// </summary>
		protected virtual void OnCommit()
		{
			if ( m_TransactionCommitted != null )
				m_TransactionCommitted( this, null );
		}
		/// <summary>
		/// Called after a transaction is rolledback.
		/// </summary>
		protected virtual void OnRollback()
		{
			if ( m_TransactionRolledback != null )
				m_TransactionRolledback( this, null );
		}
		#endregion

        #region Protected Methods
        /// <summary>
        /// Stops the service
        /// </summary>
        protected override void OnStop()
        {
			// Stopping discards all history, including open transactions, and clears the busy
			// flags so the next start is clean.
			m_TransactionStack.Clear();
			m_UndoStack.Clear();
			m_RedoStack.Clear();
			m_IsRedoing = false;
			m_IsUndoing = false;

            base.OnStop();
        }
        #endregion
        
        #region Public Properties

        /// <summary>
        /// The maximum number of undo operations kept in the history
        /// </summary>
		[
		Browsable(false)
		]
        public int MaxUndoLevels
        {
			get
			{ 
				return m_MaxUndoLevels;
			}
			set
			{
				// Zero or negative values throw; the depth is always at least 1.
				if ( value <= 0 )
					throw new ArgumentOutOfRangeException( "value must be larger than 0" );

				m_MaxUndoLevels = value;
				// Lowering the limit trims the existing undo stack at once.
				m_UndoStack.EnforceDepth( m_MaxUndoLevels );
			}
        }
        /// <summary>
        /// The operation stack used for storing undo operations
        /// </summary>
		[
		Browsable(false)
		]
        public NOperationStack UndoStack
        {
            get
            { 
				// The live stack is returned, so callers that change it bypass the depth limit and
				// the redo clearing.
				return m_UndoStack;
			}
        }
        /// <summary>
        /// The operation stack used for storing redo operations
        /// </summary>
		[
		Browsable(false)
		]
        public NOperationStack RedoStack
        {
            get
            { 
				return m_RedoStack;
			}
        }
        /// <summary>
        /// The operation stack storing the currently recorded transactios.
        /// </summary>
		[
		Browsable(false)
		]
        public NOperationStack TransactionStack
        {
            get
            { 
				return m_TransactionStack;
			}
        }
        /// <summary>
        /// Whether the undo operation is currently being executed.
        /// </summary>
		[
		Browsable(false)
		]
		public bool IsUndoing
		{
			get
			{ 
				return m_IsUndoing;
			}
		}
        /// <summary>
        /// Whether the redo operation is currently being executed.
        /// </summary>
		[
		Browsable(false)
		]
		public bool IsRedoing
		{
			get
			{ 
				return m_IsRedoing;
			}
		}
        /// <summary>
        /// Whether the undo or redo operation is currently being executed.
        /// </summary>
		[
		Browsable(false)
		]
		public bool IsUndoingOrRedoing
		{
			get
			{ 
				// True during either replay; CanUndo, CanRedo and CanRecord all check it.
				return m_IsRedoing || m_IsUndoing;
			}
		}
        #endregion

        #region Private Methods
        private void Initialize()
		{
			// The default depth is 100 undo levels.
			m_MaxUndoLevels = 100;

			m_TransactionStack = new NOperationStack( );
			m_UndoStack = new NOperationStack( );
			m_RedoStack = new NOperationStack( );
			m_IsRedoing = false;
			m_IsUndoing = false;
		}
		#endregion

		#region Fields
		internal NOperationStack m_TransactionStack;
		internal NOperationStack m_UndoStack;
		internal NOperationStack m_RedoStack;
		internal int m_MaxUndoLevels;
		/// <summary>
		/// These replay flags are not serialized, because they only matter while an undo or redo is
		/// running.
		/// </summary>
		[NonSerialized]
		internal bool m_IsUndoing;
		[NonSerialized]
		internal bool m_IsRedoing;
		#endregion
	}
}
