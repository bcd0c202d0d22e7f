using System;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NHierarchicalIdentifier
	/// <summary>
	/// Identifies a node by its chain of child indices from the document root, so it goes stale
	/// when siblings are inserted, removed or reordered.
	/// </summary>
	public class NHierarchicalIdentifier : NIdentifier, IComparable
	{
		#region Constructors

		#region NHierarchicalIdentifier()
				
		public NHierarchicalIdentifier()
		{
		}

		#endregion

		#region NHierarchicalIdentifier(INNode node)		
		public NHierarchicalIdentifier(INNode node)
		{
			this.FromNode(node);
		}

		#endregion

		#region NHierarchicalIdentifier(int[] indices)		
		/// <summary>
		/// Initializes a new instance of the NHierarchicalIdentifier from an array of indices
		/// </summary>
		public NHierarchicalIdentifier(int[] indices)
		{
			// The array is cloned so later changes to the caller's array do not alter this
			// identifier.
			this.m_Indices = (int[])indices.Clone();
		}

		#endregion

		#region NHierarchicalIdentifier(string indices)		
		/// <summary>
		/// Initializes a new instance of the NHierarchicalIdentifier class from a string representation of the indices
		/// </summary>
		public NHierarchicalIdentifier(string indices)
		{
			string[] tokens = indices.Split(NIdentifier.Delimiter);

			// The first token is the type code and is skipped; "type;2;0" gives indices {2, 0},
			// and a lone type token gives an empty path meaning the document.
			if(tokens.Length > 1)
			{
				this.m_Indices = new int[tokens.Length - 1];
				
				for(int i = 1; i < tokens.Length; i++)
					this.m_Indices[i - 1] = System.Convert.ToInt32(tokens[i]);
			}
			else
				this.m_Indices = new int[0];
		}

		#endregion

		#endregion
	
		#region Properties

		#region Length
		/// <summary>
		/// The number of indices in the id
		/// </summary>
		public int Length
		{
			get
			{
				return this.m_Indices.Length;
			}
		}
		#endregion

		#region IndexInParent
		/// <summary>
		/// The index in the parents children
		/// </summary>
		public int IndexInParent
		{
			get
			{
				if(this.m_Indices.Length <= 0)
					return -1;
				else
					return this.m_Indices[this.m_Indices.Length - 1];
			}
		}
		#endregion

		#region Indices
		/// <summary>
		/// The indices in an array of int
		/// </summary>
		public int[] Indices
		{
			// Returns the internal array, so writes by the caller change this identifier.
			get
			{
				return this.m_Indices;
			}
		}
		#endregion

		#endregion

		#region Methods
		#region Copy
		/// <summary>
		/// Keeps at most maxLength leading indices of id; copying {1,4,2} with maxLength 2 gives
		/// {1,4}.
		/// </summary>
		public void Copy(NHierarchicalIdentifier id, int maxLength)
		{
			int[] indices = id.m_Indices;

			int newLength = (indices.Length < maxLength ? indices.Length : maxLength);

			this.m_Indices = new int[newLength];

			for(int i = 0; i < newLength; i++)
				this.m_Indices[i] = indices[i];
		}
		#endregion
		#region GetCommonLength
		/// <summary>
		/// Compares two id until there is a mismatch. The length of the common part is returned
		/// </summary>
		/// <param name="id">the id to compare to</param>
		public int GetCommonLength(NHierarchicalIdentifier id)
		{
			int[] indices = id.m_Indices;

			int min = (indices.Length < this.m_Indices.Length ? indices.Length : this.m_Indices.Length);

			for(int i = 0; i < min; i++)
			{
				if(indices[i] != this.m_Indices[i])
					return i;
			}

			return min;
		}
		#endregion

		#region Contains
		/// <summary>
		/// True when id is a prefix of this path, that is, id names this node or one of its
		/// ancestors; an empty id contains everything.
		/// </summary>
		public bool Contains(NHierarchicalIdentifier id)
		{
			int[] indices = id.m_Indices;

			int count = indices.Length;

			if(this.m_Indices.Length < count)
				return false;

			for(int i = 0; i < count; i++)
			{
				if(indices[i] != this.m_Indices[i])
					return false;
			}

			return true;
		}
		#endregion

		#region AddIndex
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public void AddIndex(int nIndex)
		{
			int[] newIndices = new int[this.m_Indices.Length + 1];

			this.m_Indices.CopyTo(newIndices, 0);
			newIndices[this.m_Indices.Length] = nIndex;
			this.m_Indices = newIndices;
		}
		#endregion
		#endregion

		#region Overrides
		#region Type
		public override IdentifierType Type
		{
			get
			{
				return IdentifierType.Hierarchical;
			}
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			int count = this.m_Indices.Length;

			s.Append(((int)this.Type).ToString());

			if(count > 0)
			{
				s.Append(NIdentifier.Delimiter);
				
				int i;

				// Every index but the last is followed by a delimiter, so {1,4} becomes "type;1;4"
				// with no trailing delimiter.
				for(i = 0; i < count - 1; i++)
					s.Append(this.m_Indices[i].ToString() + NIdentifier.Delimiter);
				
				s.Append(this.m_Indices[i].ToString());
			}

			return s.ToString();
		}
		#endregion

		#region FindInDocument
		public override object FindInDocument(INDocument document)
		{
			int count = this.m_Indices.Length;

			if(count == 0)
				return document;
			
			INNode	node		= document;
			
			for(int i = 0; i < count; i++)
			{
				// A path passing through a non-container yields null instead of throwing; an
				// out-of-range index is left to GetChildAt.
				INNodeContainer container = node as INNodeContainer;

				if(container == null)
					return null;

				node = container.GetChildAt(this.m_Indices[i]);
			}

			return node;
		}
		#endregion

		#region IComparable
		/// <summary>
		/// Implements the IComparable interface
		/// </summary>
		/// <param name="obj">the object to compare to</param>
		public int CompareTo(Object obj)
		{
			// Check that the cast is valid
			NHierarchicalIdentifier id = obj as NHierarchicalIdentifier; 
			
			// Comparing with null or another type throws ArgumentException.
			if(id == null)
				throw new ArgumentException();

			int idLength = id.m_Indices.Length;
			int length = this.m_Indices.Length;
			int min = Math.Min(idLength, length);

			for(int i = 0; i < min; i++)
			{
				// Paths order depth-first: the first differing index decides, so {1,9} sorts
				// before {2}.
				int direction = this.m_Indices[i] - id.m_Indices[i];

				if(direction < 0)
					return -1;
				else if(direction > 0)
					return 1;
			}

			// When one path is a prefix of the other, the shorter (the ancestor) sorts first.
			return length - idLength;
		}
		#endregion
		#endregion

		#region Protected methods
		#region FromNode
		protected void FromNode(INNode node)
		{
			System.Collections.ArrayList path = new System.Collections.ArrayList();

			INNode curNode = node;

			// Walks up to the root, prepending each node's position, so the array reads from the
			// root down; a node with no container parent adds no index.
			while(curNode != null)
			{
				INNodeContainer parentContainer = curNode.ParentNode as INNodeContainer;
				
				if(parentContainer != null)
				{
					path.Insert(0,parentContainer.IndexOfChild(curNode));
				}
				
				curNode = parentContainer;					
			}

			this.m_Indices = new int[path.Count];
			path.CopyTo(this.m_Indices);
		}
		#endregion
		#endregion

		#region Fields
		protected int[] m_Indices;
		#endregion
	}
	#endregion
}
