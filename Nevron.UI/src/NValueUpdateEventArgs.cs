namespace Nevron.UI
{
#region NValueUpdateEventArgs
/// <summary>
/// NValueUpdateEventArgs represents the event arguments for the ValueUpdateRequested event.
/// </summary>
public class NValueUpdateEventArgs : NEventArgs
{
	#region Constructors
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="code">Specifies what caused the value update.</param>
	/// <param name="newValue">The new value of the element.</param>
	public NValueUpdateEventArgs(ValueUpdateCode code, int newValue)
	{
		m_Code = code;
		m_iNewValue = newValue;
	}
	#endregion

	#region Properties
	/// <summary>
	/// Gets the reason for the value update.
	/// </summary>
	public ValueUpdateCode Code
	{
		get
		{ 
			return m_Code; 
		}
	}
	/// <summary>
	/// Gets or sets the new value of the element.
	/// </summary>
	public int NewValue
	{
		get
		{ 
			return m_iNewValue; 
		}
		set
		{ 
			m_iNewValue = value; 
		}
	}
	#endregion

	#region Fields
	/// <summary>
	/// The value proposed for the update. Handlers may overwrite it through NewValue.
	/// </summary>
	internal int m_iNewValue; // the new position of the thumb
	internal ValueUpdateCode m_Code;
	#endregion
}
#endregion
}
