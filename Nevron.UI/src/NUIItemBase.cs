using System;
using System.ComponentModel;
using System.Drawing;

namespace Nevron.UI
{
	/// <summary>
	/// An element with a button-like state: Hot while the mouse is over it, Pressed while the action
	/// button is held on it, Disabled when disabled, Normal otherwise. The state picks the theme
	/// state id through StateIdFromItemState.
	/// </summary>
	public abstract class NUIItemBase : NUIElement
	{
		internal ItemState m_ItemState;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ItemState ItemState
		{
			get { return m_ItemState; }
			set { SetItemState(value); }
		}

		protected virtual void SetItemState(ItemState state)
		{
			if (m_ItemState == state)
				return;

			m_ItemState = state;
			SetState(StateIdFromItemState(state));
			Invalidate();
		}

		protected virtual int StateIdFromItemState(ItemState state)
		{
			return (int)state;
		}

		protected override void ProcessMouseEnter(EventArgs e)
		{
			base.ProcessMouseEnter(e);
			SetItemState(IsMouseCaptured ? ItemState.Pressed : ItemState.Hot);
		}

		protected override void ProcessMouseLeave(EventArgs e)
		{
			base.ProcessMouseLeave(e);
			SetItemState(IsMouseCaptured ? ItemState.Hot : ItemState.Normal);
		}

		protected override void ProcessMouseDown(NMouseEventArgs e)
		{
			base.ProcessMouseDown(e);
			if (e.NativeArgs.Button == ActionButton)
				SetItemState(ItemState.Pressed);
		}

		/// <summary>
		/// While captured the item is Pressed with the pointer inside and Hot outside.
		/// </summary>
		protected override void ProcessMouseMove(NMouseEventArgs e)
		{
			base.ProcessMouseMove(e);
			if (!IsMouseCaptured)
				return;
			bool inside = HitTest(new Point(e.NativeArgs.X, e.NativeArgs.Y), NHitTestContext.Default);
			SetItemState(inside ? ItemState.Pressed : ItemState.Hot);
		}

		protected override void ProcessMouseUp(NMouseEventArgs e)
		{
			base.ProcessMouseUp(e);
			bool inside = HitTest(new Point(e.NativeArgs.X, e.NativeArgs.Y), NHitTestContext.Default);
			SetItemState(inside ? ItemState.Hot : ItemState.Normal);
		}

		protected internal override void OnEnabledChanged(EventArgs e)
		{
			SetItemState(Enabled ? ItemState.Normal : ItemState.Disabled);
			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// An ancestor's Enabled changes the effective Enabled of the item too.
		/// </summary>
		protected override void OnParentEnabledChanged(Nevron.Dom.INNode sender)
		{
			base.OnParentEnabledChanged(sender);
			SetItemState(Enabled ? ItemState.Normal : ItemState.Disabled);
		}
	}
}
