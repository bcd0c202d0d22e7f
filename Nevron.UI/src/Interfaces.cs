/*
 * Declares the contracts of the UI element tree and what surrounds it. An element is built up
 * through a chain of interfaces, each adding one capability: a base node with attributes, then
 * bounds, hit testing, painting and theming, keyboard, mouse, enabling, and finally a host.
 * Containers add lookup of children and receive their children's notifications. Around the tree
 * sit the host surface, layout, theme and renderer, and the command and tool item contracts.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Nevron.Dom;
using Nevron.Utility;
using Nevron.GraphicsCore;

namespace Nevron.UI
{
	/// <summary>
	/// These delegates take a sender and arguments, unlike the Nevron.Dom handlers, which take
	/// arguments only.
	/// </summary>
	public delegate void NPropertyChangingEventHandler(object sender, NPropertyChangingEventArgs e);
	public delegate void NPropertyChangedEventHandler(object sender, NPropertyChangedEventArgs e);
	public delegate void NUIItemEventHandler(object sender, NUIItemEventArgs e);

	/// <summary>A node of the UI tree (elements, hosts, managers).</summary>
	public interface INUINode : INNode, INReferenceHolder
	{
		INNode RootNode { get; }
		bool IsSuspended { get; }
		bool GetAnyParentSuspended();
		bool GetState(int mask);
		void SetNodeState(int key, bool value);
		bool ContainsPropEntry(int propConstant);
	}

	public interface INSuspendable
	{
		void Suspend();
		void Resume();
		void Resume(bool update);
		bool IsSuspended { get; }
	}

	/// <summary>A UI node with children; children report their property changes and context menu requests to it.</summary>
	public interface INUINodeContainer : INNodeContainer, INReferenceProvider
	{
		void OnChildPropertyChanging(INUINode sender, NPropertyChangingEventArgs e);
		void OnChildPropertyChanged(INUINode sender, NPropertyChangedEventArgs e);
		void OnChildContextMenuRequested(INUINode sender, NContextMenuEventArgs e);
	}

	public interface INUINodeComposite : INUINodeContainer, INNodeComposite
	{
	}

	public interface INUIElementBase : INUINode, INElement, INSuspendable, INReferenceProvider, INAttributeContainer, INAttributeObserver, IDisposable
	{
		/// <summary>
		/// The new modifier hides any same-named member of the base interfaces, so through this
		/// interface Id and UniqueId are readable and writable. One public property serves all of
		/// them only where types and accessors agree.
		/// </summary>
		new int Id { get; set; }
		new Guid UniqueId { get; set; }
	}

	public interface INBoundableElement : INUIElementBase
	{
		Rectangle Bounds { get; set; }
		Size PrefferedSize { get; }
		AutoSizeMask AutoSizeMask { get; set; }
	}

	public interface INHitTestableElement : INBoundableElement
	{
		/// <summary>
		/// Hit testing takes either a point or a rectangle, each with a context.
		/// </summary>
		bool HitTest(Point pt, NHitTestContext context);
		bool HitTest(Rectangle bounds, NHitTestContext context);
	}

	public interface INThemable
	{
		INTheme CurrentTheme { get; }
		NUIStyle CachedStyle { get; }
	}

	public interface INVisualElement : INHitTestableElement, INThemable
	{
		bool Painting { get; }
		bool Visible { get; set; }
		void Paint(NPaintContext context);
		void Invalidate();
	}

	public interface INKeyboardInputElement : INVisualElement
	{
		void OnKeyDown(KeyEventArgs e);
		void OnKeyPress(KeyPressEventArgs e);
		void OnKeyUp(KeyEventArgs e);
		bool ProcessMnemonic(char key);
		/// <summary>
		/// The message is passed by ref, so an implementation may change it for the caller.
		/// </summary>
		bool PreviewKeys(Keys keys, ref Message m);
		bool Focus();
		void KillFocus();
		bool CanFocus { get; }
		bool IsFocused { get; }
	}

	public interface INMouseInputElement : INKeyboardInputElement
	{
		void OnMouseEnter(EventArgs e);
		void OnMouseLeave(EventArgs e);
		void OnMouseDown(NMouseEventArgs e);
		void OnMouseMove(NMouseEventArgs e);
		void OnMouseUp(NMouseEventArgs e);
		void OnMouseWheel(NMouseEventArgs e);
		void OnContextMenuRequest(NContextMenuEventArgs e);
		MouseButtons ActionButton { get; }
		Cursor QueryCursor(Point pt);
	}

	public interface INInputElement : INMouseInputElement
	{
		bool Enabled { get; set; }
		bool ContainsCapture { get; }
	}

	/// <summary>An element that can be hosted by an INUIElementHost.</summary>
	public interface INUIElement : INInputElement
	{
		INUIElementHost Host { get; }
	}

	/// <summary>An element with child elements.</summary>
	public interface INUIElementContainer : INUIElement, INUINodeContainer
	{
		INUIElement ChildFromPoint(Point pt, bool deepest);
	}

	/// <summary>The control (or other surface) that hosts an element tree.</summary>
	public interface INUIElementHost : INReferenceProvider
	{
		/// <summary>
		/// Elements reach their surface only through these members: coordinate mapping, capture,
		/// focus, and the On...Requested calls for focus, repaint and layout.
		/// </summary>
		bool Capture { get; set; }
		Point ClientMouse { get; }
		bool ContainsFocus { get; }
		bool DisplayFocusCues { get; }
		bool Focused { get; }
		RightToLeft RightToLeft { get; }
		Rectangle ElementBounds { get; }
		Rectangle ClientRectangle { get; }
		bool Enabled { get; set; }
		bool CanFocus { get; }
		void OnFocusRequested(INKeyboardInputElement element);
		void OnInvalidateRequested(Rectangle bounds);
		void OnLayoutRequested();
		void Update();
		bool Focus();
		Point PointToClient(Point p);
		Point PointToScreen(Point p);
		Rectangle RectangleToScreen(Rectangle r);
		Rectangle RectangleToClient(Rectangle r);
		Graphics CreateGraphics();
		void PerformLayout();
	}

	public interface INLayoutContainer
	{
		void OnLayoutRequested(NUIElement element);
		void PerformLayout();
	}

	public interface INLayoutableElement
	{
		INLayoutContainer LayoutContainer { get; }
	}

	/// <summary>Places the children of a container inside a rectangle.</summary>
	public interface INLayoutEngine
	{
		void Layout(NUIElementContainer container, Rectangle bounds);
	}

	public interface INTimerCallBack
	{
		void OnTimerTick(object sender, EventArgs e);
	}

	/// <summary>Maps part/state information to styles and class ids to renderers.</summary>
	public interface INTheme
	{
		NUIStyle GetStyle(NPartStateInfo info);
		INUIRenderer GetRenderer(int classId);
	}

	public interface INUIRenderer
	{
		void Render(NPaintContext context, NVisualElement element);
	}

	public interface INPropertyMaster
	{
		/// <summary>
		/// Properties are read and written by integer key.
		/// </summary>
		object GetProperty(int key);
		void SetProperty(int key, object value);
	}

	public interface INCommand : INPropertyMaster
	{
		bool Enabled { get; set; }
		bool CanExecute();
		bool Execute(object param);
	}

	public interface INIdentifiable
	{
		string Name { get; set; }
	}

	public interface INUniquelyIdentifiable
	{
		Guid UniqueId { get; set; }
	}

	public interface INUIItem
	{
		void SetSizeDirty(bool dirty);
	}

	public interface INToolItem
	{
		ItemState ItemState { get; set; }
		ItemStyle ItemStyle { get; set; }
		string Text { get; set; }
		void OnCommandAssigned(INCommand command);
		void SetOverflown(bool overflown);
	}

	public interface INToolItemContainer
	{
		/// <summary>
		/// Items are looked up by ItemState or by position.
		/// </summary>
		INToolItem FindItem(ItemState state);
		INToolItem ItemFromPoint(Point pt);
		ItemLayout ItemLayout { get; set; }
		Size ItemSize { get; set; }
		ItemStyle DefaultItemStyle { get; set; }
		NPadding GetItemPadding(INToolItem item);
	}

	/// <summary>The tool strip (toolbar) that owns tool items.</summary>
	public interface INToolStrip
	{
		bool Enabled { get; }
		ImageList ImageList { get; }
		/// <summary>
		/// This overload takes the concrete NToolItem, unlike the INToolItem taken by
		/// INToolItemContainer.
		/// </summary>
		NPadding GetItemPadding(NToolItem item);
		/// <summary>
		/// The two flags choose separately whether items are measured and whether they are
		/// invalidated.
		/// </summary>
		void UpdateItems(bool measure, bool invalidate);
	}

	public interface INUIShape
	{
		GraphicsPath GetPath(NRectangleF rect);
	}
}
