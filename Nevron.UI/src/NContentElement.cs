using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// This is an abstract superclass for all renderable classes that draw Content and are scrollable.
	/// </summary>
	public abstract class NContentElement : NUIElement
	{
		#region Fields

		/// <summary>
		/// Defaults to MiddleCenter in InitializeDefault.
		/// </summary>
		internal ContentAlignment m_ContentAlignment;
		#endregion

		#region Constructors

		public NContentElement()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a value specifying how the content of the content element is aligned relatively to its client bounds.
		/// </summary>
		public ContentAlignment ContentAlign
		{
			get
			{
				return m_ContentAlignment;
			}
			set
			{
				if (m_ContentAlignment == value)
					return;

				NPropertyChangingEventArgs ea = new NPropertyChangingEventArgs(PropertyNames.PropContentAlign, value);

				// Before
				OnPropertyChanging(ea);

				if (ea.m_bCancel)
					return;

				m_ContentAlignment = (ContentAlignment)ea.m_NewValue;

				// After
				OnPropertyChanged(new NPropertyChangedEventArgs(PropertyNames.PropContentAlign, PropertyConstants.ContentAlign));
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// See <see cref="NNode.GetAttributeName"/>.
		/// </summary>
		public override string GetAttributeName(Nevron.Dom.INAttribute attribute)
		{
			if (attribute == m_Padding)
				return "Padding";

			return base.GetAttributeName (attribute);
		}
		/// <summary>
		/// Called to perform the RTL translation of the given ContentAlignment.
		/// </summary>
		/// <param name="align">ContentAlignment to be mirrored.</param>
		/// <returns>A mirrored ContentAlignment value.</returns>
		protected virtual ContentAlignment RtlTranslateContent(ContentAlignment align)
		{
			// Get the RightToLeft property
			RightToLeft rtl = this.RightToLeft;

			// Inherit is treated like Yes here, because the effective RightToLeft is resolved by
			// the getter and only No skips mirroring.
			if (rtl == RightToLeft.No)
				return align;

			// Since we rely on one set of ContentAlignment flags for both horizontal and
			// vertical alignment it is a bit hard to flip only vetical or horizontal alignment.
			// So I decided to assume that the two alignments are mutually exclusive and are
			// separated by one bit.
			if (((align & NLayoutHelper.AnyTop) != 0))
			{
				if (align == ContentAlignment.TopLeft)
					return ContentAlignment.TopRight;
				else if (align == ContentAlignment.TopRight)
					return ContentAlignment.TopLeft;
			}

			if (((align & NLayoutHelper.AnyMiddle) != 0))
			{
				if ((align == ContentAlignment.MiddleLeft))
					return ContentAlignment.MiddleRight;
				else if ((align == ContentAlignment.MiddleRight))
					return ContentAlignment.MiddleLeft;
			}

			if (((align & NLayoutHelper.AnyBottom) != 0))
			{
				if ((align == ContentAlignment.BottomLeft))
					return ContentAlignment.BottomRight;
				else if ((align == ContentAlignment.BottomRight))
					return ContentAlignment.BottomLeft;
			}

			return align; // canot flip
		}

		/// <summary>
		/// Returns a rectangle in which the content should be rendered based on content alignment, bounds and content size.
		/// </summary>
		/// <param name="contentSize">
		/// Content size.
		/// </param>
		/// <param name="align">
		/// The content align.
		/// </param>
		/// <returns>
		/// A rectangle specifying where to render the content.
		/// </returns>
		/// <remarks>
		/// The rectangle is aligned according to the align parameter.
		/// </remarks>
		protected virtual Rectangle GetContentBounds(Size contentSize, ContentAlignment align)
		{
			Rectangle bounds = GetDisplayRectangle();

			// The content is placed inside the bounds minus padding, so padding always shrinks the
			// area that the alignment works in.
			return NLayoutHelper.GetContentBounds(bounds, contentSize, align);
		}

		/// <summary>
		/// See <see cref="NUIElement.InitializeDefault"/>
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();

			// Create the default padding
			m_Padding = new NPadding();

			// Set the references
			m_Padding.UpdateReferences(this);

			m_ContentAlignment = ContentAlignment.MiddleCenter;
		}
		#endregion
	}
}
