using System;

namespace Nevron.Utility
{
	/// <summary>
	/// Names the embedded icon resource of a type (e.g. a command's toolbar image); the icon is
	/// embedded in the assembly of the type that carries the attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class NIconAttribute : Attribute
	{
		public NIconAttribute(string resource)
		{
			m_Resource = resource;
		}

		public string Resource
		{
			get
			{
				return m_Resource;
			}
		}

		string m_Resource;
	}
}
