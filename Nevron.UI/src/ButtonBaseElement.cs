using System.Drawing;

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

		/// <summary>
		/// The 3D face of a push button: raised, sunken while pressed.
		/// </summary>
		internal static void DrawButtonFace(Graphics g, Rectangle r, bool pressed)
		{
			NBorderRenderer.DrawBorder3D(g, pressed ? BorderStyle3D.Sunken : BorderStyle3D.Raised, r, SystemColors.Control,
				SystemColors.ControlLight, SystemColors.ControlLightLight, SystemColors.ControlDark, SystemColors.ControlDarkDark);
		}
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

		protected override void PaintBackground(NPaintContext context)
		{
			base.PaintBackground(context);
			DrawButtonFace(context.Graphics, m_PaintRectangle, m_ItemState == ItemState.Pressed);
		}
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

		internal const int GlyphSize = 13;

		/// <summary>
		/// The text and image go right of the glyph.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Padding.Left = GlyphSize + 4;
		}

		/// <summary>
		/// The glyph's square, at the left edge and vertically centred.
		/// </summary>
		protected Rectangle GetGlyphBounds()
		{
			Rectangle r = m_PaintRectangle;
			return new Rectangle(r.Left, r.Top + (r.Height - GlyphSize) / 2, GlyphSize, GlyphSize);
		}

		protected override void PaintBackground(NPaintContext context)
		{
			base.PaintBackground(context);
			PaintGlyph(context.Graphics, GetGlyphBounds());
		}

		/// <summary>
		/// A box: window-coloured, control-coloured while pressed or disabled, in a sunken frame.
		/// </summary>
		protected virtual void PaintGlyph(Graphics g, Rectangle r)
		{
			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = m_ItemState == ItemState.Pressed || m_ItemState == ItemState.Disabled ? SystemColors.Control : SystemColors.Window;
			g.FillRectangle(brush, r);
			NBorderRenderer.DrawBorder3D(g, BorderStyle3D.Sunken, r, SystemColors.Control,
				SystemColors.ControlLight, SystemColors.ControlLightLight, SystemColors.ControlDark, SystemColors.ControlDarkDark);
		}
	}
	#endregion


	#region NCheckBoxElement
	/// <summary>
	/// Class that can be used as Check box
	/// </summary>
	public class NCheckBoxElement : NCheckButtonBaseElement
	{
		/// <summary>
		/// The text starts right after the glyph.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Properties.SetValue(PropertyConstants.TextAlign, System.Drawing.ContentAlignment.MiddleLeft);
		}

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

		/// <summary>
		/// A check button looks like a push button, with no separate glyph.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Padding.Left = 0;
		}

		protected override void PaintGlyph(Graphics g, Rectangle r)
		{
			DrawButtonFace(g, m_PaintRectangle, m_ItemState == ItemState.Pressed);
		}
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

		protected override void PaintGlyph(Graphics g, Rectangle r)
		{
			NRadioButtonElement.DrawRadioFace(g, r, m_ItemState);
		}
	}
	#endregion
	
	#region NRadioButtonElement
	/// <summary>
	/// Class that can be used as Radio Button
	/// </summary>
	public class NRadioButtonElement : NCheckButtonBaseElement
	{
		/// <summary>
		/// The text starts right after the glyph.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Properties.SetValue(PropertyConstants.TextAlign, System.Drawing.ContentAlignment.MiddleLeft);
		}

		#region Constructors and Initializers
		/// <summary>
		/// Constructor
		/// </summary>
		public NRadioButtonElement()
		{
		}
		#endregion

		internal static void DrawRadioFace(Graphics g, Rectangle r, ItemState state)
		{
			Color fill = state == ItemState.Pressed || state == ItemState.Disabled ? SystemColors.Control : SystemColors.Window;
			NGlyphRenderer.DrawRadioGlyph(g, r, fill, SystemColors.ControlText, SystemColors.ControlDark, false);
		}

		protected override void PaintGlyph(Graphics g, Rectangle r)
		{
			DrawRadioFace(g, r, m_ItemState);
		}
	}
	#endregion
}
