/*
 * Checks the text forms of NIdentifier and how hierarchical identifiers compare. Each kind writes
 * a leading kind number (0 element, 1 attribute, 2 atom, 3 hierarchical) and then its fields
 * separated by semicolons. FromString rebuilds the same kind from that text. Document is a bare
 * INDocument with no parent and no elements, enough for a hierarchical identifier to resolve the
 * document itself.
 */
using System;
using Nevron.Dom;
using Xunit;

namespace Nevron.Dom.Tests
{
	public class IdentifierTests
	{
		class Document : INDocument
		{
			public INNode ParentNode { get { return null; } }
			public INElement GetElementFromId(int id) { return null; }
			public void RegisterElement(INElement element) { }
			public void UnregisterElement(INElement element) { }
		}

		[Fact]
		public void FromStringAndToStringRoundTripForEveryKind()
		{
			NIdentifier[] ids =
			{
				new NElementIdentifier(12),
				new NElementAttributeIdentifier(12, "Fill.Color"),
				new NElementAtomIdentifier(12, 3),
				new NHierarchicalIdentifier(new int[] { 2, 0, 5 })
			};
			// texts[i] is the expected form of ids[i].
			string[] texts = { "0;12", "1;12;Fill.Color", "2;12;3", "3;2;0;5" };

			for (int i = 0; i < ids.Length; i++)
			{
				Assert.Equal(texts[i], ids[i].ToString());
				NIdentifier parsed = NIdentifier.FromString(texts[i]);
				Assert.Equal(ids[i].GetType(), parsed.GetType());
				Assert.Equal(texts[i], parsed.ToString());
			}
			// The text 12 alone, with no further field, yields null rather than an identifier.
			Assert.Null(NIdentifier.FromString("12"));
		}

		[Fact]
		public void HierarchicalIdentifierOfTheDocumentRoundTrips()
		{
			Document document = new Document();
			string path = new NHierarchicalIdentifier(document).ToString();

			// The document's own path is empty, so only the kind number is written.
			Assert.Equal("3", path);
			Assert.Same(document, NIdentifier.FromString(path).FindInDocument(document));
		}

		[Fact]
		public void HierarchicalIdentifiersCompareContainAndShareAPrefix()
		{
			NHierarchicalIdentifier a = new NHierarchicalIdentifier(new int[] { 1, 9 });
			NHierarchicalIdentifier b = new NHierarchicalIdentifier(new int[] { 2 });
			NHierarchicalIdentifier c = new NHierarchicalIdentifier(new int[] { 1, 9, 4 });

			// Comparison goes entry by entry: [1,9] sorts before [2], and a path sorts after its
			// own prefix.
			Assert.True(a.CompareTo(b) < 0);
			Assert.True(c.CompareTo(a) > 0);
			Assert.Equal(0, a.CompareTo(new NHierarchicalIdentifier(new int[] { 1, 9 })));
			// Comparing with anything but a hierarchical identifier, here a string, throws.
			Assert.Throws<ArgumentException>(() => a.CompareTo("1;9"));

			// Contains holds when the argument is a prefix of this path.
			Assert.True(c.Contains(a));
			Assert.False(a.Contains(c));
			Assert.False(c.Contains(b));

			// The common length counts shared leading entries: [1,9] and [1,9,4] share 2, [1,9]
			// and [2] share none.
			Assert.Equal(2, a.GetCommonLength(c));
			Assert.Equal(0, a.GetCommonLength(b));
		}
	}
}
