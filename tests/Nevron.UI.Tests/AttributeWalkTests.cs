/*
 * Exercises the attribute tree walkers on a scroll bar element subclassed to also expose indexed
 * attribute pages. Styled gives the bar and each of its children a fresh NUIStyle and returns them
 * bar first. The tests compare what NNodeTreeAttributeEnumerator yields in breadth-first and
 * post-order walks, with and without a filter, and what NNodeTreeAttributeConverter replaces.
 */
using System;
using System.Collections;
using Nevron.Dom;
using Nevron.UI;
using Nevron.Utility;
using Xunit;

namespace Nevron.UI.Tests
{
	public class AttributeWalkTests
	{
		// No program type is an element container or an indexed attribute container with attributes;
		// this scroll bar (thumb and two arrow buttons as children) is both, so the walks can reach them.
		class Bar : NHScrollBarElement, INElementContainer, INIndexedAttributeContainer
		{
			/// <summary>
			/// Each list is one indexed page; the default empty array gives the bar no indexed
			/// attributes.
			/// </summary>
			public NAttributeList[] Pages = new NAttributeList[0];
			public int GetAttributesCount() { return Pages.Length; }
			public NAttributeList GetAttributesAt(int index) { return Pages[index]; }
			public INElement GetChildFromUniqueId(Guid uniqueId) { return null; }
			public INElement GetDescendantFromId(int id, int depth) { return null; }
			public INElement GetDescendantFromUniqueId(Guid uniqueId, int depth) { return null; }
		}

		class Skip : INFilter
		{
			public object Skipped;
			/// <summary>
			/// Rejects only the one object it holds, compared by reference, so a walk can skip a
			/// single style.
			/// </summary>
			public bool Filter(object obj) { return obj != Skipped; }
		}

		class NewStyle : INConverter
		{
			public ArrayList Seen = new ArrayList();
			/// <summary>
			/// Records every attribute it is handed, in order, and returns a fresh style to put in
			/// its place.
			/// </summary>
			public object Convert(object obj) { Seen.Add(obj); return new NUIStyle(); }
		}

		static NUIStyle[] Styled(Bar bar)
		{
			bar.Style = new NUIStyle();
			NNodeList children = bar.Children(null);
			// One slot for the bar plus one per child: with the thumb and two arrows that makes
			// four.
			NUIStyle[] styles = new NUIStyle[children.Count + 1];
			styles[0] = bar.Style;
			for (int i = 0; i < children.Count; i++)
				styles[i + 1] = ((NVisualElement)children[i]).Style = new NUIStyle();
			return styles;
		}

		static object[] Walk(IEnumerator walk)
		{
			ArrayList list = new ArrayList();
			while (walk.MoveNext())
				list.Add(walk.Current);
			return list.ToArray();
		}

		[Fact]
		public void StylesOfAnElementTreeWalkInTheAskedOrderAndByName()
		{
			Bar bar = new Bar();
			NUIStyle[] s = Styled(bar);
			Assert.Equal(4, s.Length);

			// Breadth first yields the bar's style before its children's; post order yields the
			// children first and the bar last.
			Assert.Equal(new object[] { s[0], s[1], s[2], s[3] }, Walk(new NNodeTreeAttributeEnumerator(bar, TreeTraversalOrder.BreadthFirst)));
			Assert.Equal(new object[] { s[1], s[2], s[3], s[0] }, Walk(new NNodeTreeAttributeEnumerator(bar, null, -1, TreeTraversalOrder.DepthFirstPostOrder)));
			Skip skip = new Skip();
			skip.Skipped = s[2];
			// With the filter holding the middle child's style, the post-order walk drops just
			// that one.
			Assert.Equal(new object[] { s[1], s[3], s[0] }, Walk(new NNodeTreeAttributeEnumerator(bar, null, -1, TreeTraversalOrder.DepthFirstPostOrder, skip, -1)));

			// by name: the style is held as "Style"; it holds no attributes of its own
			Assert.Same(s[0], bar.GetAttributeByName("Style"));
			Assert.Equal("Style", s[0].AttributeName);
			Assert.Null(bar.GetAttributeByName("Style.FillStyle"));
			Assert.Null(bar.GetAttributeByName("Margins"));
			NUIStyle other = new NUIStyle();
			bar.SetAttributeByName("Style", other);
			Assert.Same(other, bar.Style);
			Assert.Same(bar, other.AttributeContainer);
			// A dotted name the bar does not hold is refused with ArgumentException rather than
			// ignored.
			Assert.Throws<ArgumentException>(() => bar.SetAttributeByName("Fill.Color", s[0]));
		}

		[Fact]
		public void IndexedPagesFollowTheOwnAttributesAndTheConverterWritesBackWhatItReplaced()
		{
			Bar bar = new Bar();
			NUIStyle[] s = Styled(bar);
			NUIStyle p0 = new NUIStyle(), p1 = new NUIStyle();
			NAttributeList page0 = new NAttributeList(), page2 = new NAttributeList();
			page0.Add(p0);
			page2.Add(p1);
			bar.Pages = new NAttributeList[] { page0, new NAttributeList(), page2 };

			IEnumerator walk = new NNodeTreeAttributeEnumerator(bar, TreeTraversalOrder.BreadthFirst);
			// The indexed pages' styles come right after the bar's own, page by page, with the
			// empty middle page adding nothing; the children's styles follow.
			object[] expected = { s[0], p0, p1, s[1], s[2], s[3] };
			Assert.Equal(expected, Walk(walk));
			// Reset restarts the walk, so a second pass yields the same sequence.
			walk.Reset();
			Assert.Equal(expected, Walk(walk));

			NNodeTreeAttributeConverter converter = new NNodeTreeAttributeConverter();
			NewStyle replace = new NewStyle();
			converter.Converters.Add(replace);
			Skip skip = new Skip();
			skip.Skipped = s[2];
			converter.AttributeFilter = skip;
			Assert.Same(bar, converter.Convert(bar));

			// The filtered style never reaches the converter, and every other one is replaced by a
			// new style. The object returned is the bar itself.
			Assert.Equal(new object[] { s[0], p0, p1, s[1], s[3] }, replace.Seen.ToArray());
			NNodeList children = bar.Children(null);
			Assert.NotSame(s[0], bar.Style);
			Assert.IsType<NUIStyle>(bar.Style);
			Assert.NotSame(s[1], ((NVisualElement)children[0]).Style);
			Assert.Same(s[2], ((NVisualElement)children[1]).Style);
			Assert.NotSame(s[3], ((NVisualElement)children[2]).Style);
			// the pages' styles belong to no container and are left in place
			Assert.Same(p0, page0[0]);
		}
	}
}
