namespace Nevron.UI
{
	#region NButtonBaseElement
	/// <summary>
	/// Base Class for Button, CheckButton and RadioButton
	/// </summary>
	public abstract class NButtonBaseElement : NUIItem
	{
		#region Constructors and Finalizer
		/// <summary>
		/// Constructor
		/// </summary>
		public NButtonBaseElement()
		{
		}
		#endregion
	}
	#endregion

	#region NButtonElement
	/// <summary>
	/// Class that can be used as Button
	/// </summary>
	public class NButtonElement : NButtonBaseElement
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NButtonElement()
		{
		}
		#endregion
	}
	#endregion


	#region NCheckButtonBaseElement
	/// <summary>
	/// Base class for NCheckBoxElement and NRadioButtonElement
	/// </summary>
	public abstract class NCheckButtonBaseElement : NButtonBaseElement
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NCheckButtonBaseElement()
		{
		}
		#endregion
	}
	#endregion


	#region NCheckBoxElement
	/// <summary>
	/// Class that can be used as Check box
	/// </summary>
	public class NCheckBoxElement : NCheckButtonBaseElement
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NCheckBoxElement()
		{
		}
		#endregion
	}
	#endregion
	
	#region NCheckButtonElement
	/// <summary>
	/// Class that can be used as Check button
	/// </summary>
	public class NCheckButtonElement : NCheckButtonBaseElement
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NCheckButtonElement()
		{
		}
		#endregion
	}
	#endregion

	#region NRadioBoxElement
	/// <summary>
	/// Class that can be used as Radio box
	/// </summary>
	public class NRadioBoxElement : NCheckBoxElement
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NRadioBoxElement()
		{
		}
		#endregion
	}
	#endregion
	
	#region NRadioButtonElement
	/// <summary>
	/// Class that can be used as Radio Button
	/// </summary>
	public class NRadioButtonElement : NCheckButtonBaseElement
	{
		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NRadioButtonElement()
		{
		}
		#endregion
	}
	#endregion
}
