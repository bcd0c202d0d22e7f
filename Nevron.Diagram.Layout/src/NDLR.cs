/*
 * Holds the static text that names the undoable transactions started by the tree, table and force
 * directed layouts.
 */
using Nevron.Utility;
using System.ComponentModel;
using Nevron.GraphicsCore;
using Nevron.Dom;

namespace Nevron.Diagram.Layout
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// NDLR Class
	//////////////////////////////////////////////////////////////////////////////////////////
	// Preserves the base document localized resources
	public sealed class NDLR
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDLR()
		{
		}
		
		// Localized transaction string
		static public string TransactionTreeLayout = "Tree layout";	
		/// <summary>
		/// The table layout passes this text to StartTransaction when it begins.
		/// </summary>
		static public string TransactionTableLayout = "Table layout";	
		static public string TransactionForceDirectedLayout = "Force directed layout";	
	}
}
