using System;
using System.ComponentModel;
using Nevron.Dom;

namespace Nevron.UI
{
#region NCommand
/// <summary>
/// Command is a concrete classe that implements the INCommand interface and allows binding to various UI elements.
/// </summary>
public class NCommand : NUIElementBase, INCommand, INIdentifiable, INUniquelyIdentifiable, INPropertyMaster
{
	#region Constructors
	/// <summary>
	/// Constructor.
	/// </summary>
	public NCommand() : base()
	{
		this.InitializeDefault ();
	}
	#endregion

	#region Class Methods
	static NCommand()
	{
		// These are keys into the Events list. They are created once so that add, remove and raise
		// all use the same key.
		s_ExecutingEvent = new object();
		s_ExecutedEvent = new object();
	}
	#endregion

	#region Instance Methods
	/// <summary>
	/// Invokes command execution with NCommandParameter equal to null.
	/// </summary>
	/// <returns>True if the command is executed, false otherwise.</returns>
	public bool Execute()
	{
		return Execute (null);
	}
	#endregion


	#region INCommand Members

	/// <summary>
	/// A flag, which indicates whether the command is enabled.
	/// </summary>
	public bool Enabled
	{
		get
		{
			return m_bIsEnabled;
		}
		set
		{
			if (m_bIsEnabled == value)
				return;

			m_bIsEnabled = value;

			OnEnabledChanged (System.EventArgs.Empty);
		}
	}

	/// <summary>
	/// Invokes the command.
	/// </summary>
	/// <returns>True if the command is executed, false otherwise.</returns>
	public bool Execute(object param)
	{
		// First raise the Executing event
		CancelEventArgs args = new CancelEventArgs(false);
		
		// Executing runs first, and any handler may cancel. On cancel, ExecuteCore and Executed
		// are skipped and the method returns false.
		OnExecuting (args);
		// CanExecute and Enabled are not checked here, so a disabled command still runs when
		// Execute is called.
		if (args.Cancel == true)
			return false;
	
		// Let the deriving class handle execution
		bool bExecuted = ExecuteCore(param);

		// Executed is raised only when ExecuteCore reports success.
		if (bExecuted == false)
			return false;

		// Raise the Executed event
		OnExecuted (System.EventArgs.Empty);
		return true;
	}

	/// <summary>
	/// Indicatest whether the command can be executed in the current context.
	/// </summary>
	/// <returns>True if the command can be executed, false otherwise.</returns>
	public virtual bool CanExecute()
	{
		// The default depends only on Enabled. Derived commands may add conditions.
		return this.Enabled;
	}

	#endregion

	#region INIdentifiable

	/// <summary>
	/// A name of the object.
	/// </summary>
	public virtual string Name
	{
		get
		{
			return m_strName;
		}
		set
		{
			if (m_strName == value)
				return;

			NPropertyChangingEventArgs args = new NPropertyChangingEventArgs (PropertyNames.PropName, value);
			OnPropertyChanging (args);
			if (args.m_bCancel) return;

			// A Changing handler may substitute the name. It must be a string or null.
			m_strName = (string)args.m_NewValue;
			OnPropertyChanged (new NPropertyChangedEventArgs(PropertyNames.PropName, KeyName));
		}
	}

	#endregion

	#region INPropertyMaster Members

	/// <summary>
	/// Overriden in order to be compatible with the INPropertyMaster public interface.
	/// </summary>
	public object GetProperty (int key)
	{
        bool found;
		object value = m_Properties.GetValue(key, out found);

		// A missing key and a stored null both return null, so callers cannot tell them apart.
		if (found)
			return value;
		else
			return null;
	}

	/// <summary>
	/// Overriden in order to be compatible with the INPropertyMaster public interface.
	/// </summary>
	void INPropertyMaster.SetProperty(int key, object value)
	{
		// This stores the value directly. No Changing or Changed notifications are raised.
		m_Properties.SetValue(key, value);
	}

	#endregion

	#region Events

	/// <summary>
	/// An event, which is fired when the command is about to be executed.
	/// </summary>
	public event CancelEventHandler Executing
	{
		add
		{
			this.Events.AddHandler (s_ExecutingEvent, value);
		}
		remove
		{
			this.Events.RemoveHandler (s_ExecutingEvent, value);
		}
	}

	/// <summary>
	/// An event, which is fired when the command has been executed.
	/// </summary>
	public event System.EventHandler Executed
	{
		add
		{
			this.Events.AddHandler (s_ExecutedEvent, value);
		}
		remove
		{
			this.Events.RemoveHandler (s_ExecutedEvent, value);
		}
	}

	/// <summary>
	/// Raises the Executing event.
	/// </summary>
	/// <param name="e">A CancelEventArgs that holds the event args.</param>
	protected virtual void OnExecuting(CancelEventArgs e)
	{
		CancelEventHandler handler = this.Events[s_ExecutingEvent] as CancelEventHandler;
		if (handler != null)
			handler (this, e);
	}
	/// <summary>
	/// Raises the Executed event.
	/// </summary>
	/// <param name="e">An EventArgs that holds the event args.</param>
	protected virtual void OnExecuted(System.EventArgs e)
	{
		EventHandler handler = this.Events[s_ExecutedEvent] as EventHandler;
		if (handler != null)
			handler (this, e);
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// Overide to implement execution login call when the Execute method is invoked.
	/// </summary>
	/// <returns>True if the command is executed, false otherwise.</returns>
	protected virtual bool ExecuteCore(object param)
	{
		// The base command does nothing and reports success, so Executed still fires.
		return true;
	}
	/// <summary>
	/// Raises the EnabledChanged event.
	/// </summary>
	/// <param name="e">Event args.</param>
	protected virtual void OnEnabledChanged(System.EventArgs e)
	{
	}

	#endregion

	#region Overridden Methods
	/// <summary>
	/// This method can be overriden in order to initialize the element to its default state.
	/// </summary>
	protected override void InitializeDefault ()
	{
		base.InitializeDefault ();

		// Commands start out enabled.
		m_bIsEnabled = true;
	}
	#endregion

	#region Constants
	private const int KeyName = PropertyConstants.Name;
	#endregion

	#region Fields
	internal string m_strName;
	internal bool m_bIsEnabled;

	private static object s_ExecutingEvent;
	private static object s_ExecutedEvent;
	#endregion
}
#endregion

}
