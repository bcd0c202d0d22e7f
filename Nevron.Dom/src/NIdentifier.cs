using System;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NIdentifier class
	public abstract class NIdentifier
	{
		#region Construction
		public NIdentifier()
		{
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// The text must start with an integer type code, followed by ';' unless nothing follows
		/// (the hierarchical identifier of the document). An unknown code gives null. A prefix
		/// that is not a number makes int.Parse throw. The full string, prefix included, is passed
		/// to the matching identifier constructor.
		/// </summary>
		public static NIdentifier FromString(string s)
		{
			// first find the Delimiter
			int index = s.IndexOf(Delimiter);
			if(index == -1)
				index = s.Length;

			// read the type
			string typeCode = s.Substring(0, index);
			IdentifierType type = (IdentifierType)int.Parse(typeCode);
			// construct the corresponding element
			switch(type)
			{
				case IdentifierType.Element : 
					return new NElementIdentifier(s);

				case IdentifierType.Attribute : 
					return new NElementAttributeIdentifier(s);

				case IdentifierType.Atom : 
					return new NElementAtomIdentifier(s);

				case IdentifierType.Hierarchical : 
					return new NHierarchicalIdentifier(s);

				default : 
					return null;
			}
		}
		#endregion
		#region Public Properties
		public abstract IdentifierType Type
		{
			get;
		}
		public abstract object FindInDocument(INDocument document);
		#endregion
		#region Inernal Members
		protected static char Delimiter = ';';
		#endregion
	}
	#endregion
}
