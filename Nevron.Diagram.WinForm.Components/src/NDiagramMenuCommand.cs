/*
 * Defines the menu-command base and a set of submenu commands that perform no action of their own
 * and only carry a list of child command ids. Each submenu subclass passes its range, id and
 * caption to the base constructor, then fills the internal m_Items array with ids of commands
 * defined elsewhere, such as the align, spacing and size commands. When a UI command is wanted,
 * CreateUICommand hands the whole command object to the controller's CreateMenuUICommand. Without
 * an attached controller, no UI command is produced.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

using Nevron.GraphicsCore;
using Nevron.Dom;
using Nevron.Diagram;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.Diagram.Shapes;
using Nevron.Diagram.Layout;
using Nevron.Diagram.Templates;

namespace Nevron.Diagram.WinForm.Components
{
    /// <summary>
    /// Represents a base class for all Diagram menu commands.
    /// </summary>
    public abstract class NDiagramMenuCommand : NDiagramCommand, INDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NDiagramMenuCommand(int rangeId, int id)
            : base(rangeId, id)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public NDiagramMenuCommand(int rangeId, int id, string text, string tooltipText)
            : base(rangeId, id, text, tooltipText)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public NDiagramMenuCommand(int rangeId, int id, string text, string tooltipText, NShortcut shortcut)
            : base(rangeId, id, text, tooltipText, shortcut)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the child item identifier list.
        /// </summary>
        public virtual int[] Items
        {
            // Returns the stored array itself rather than a copy, so element changes made by a
            // caller show up in this command.
            get
            {
                // Is null until a subclass constructor or the setter assigns it, because the field
                // has no initializer.
                return m_Items;
            }
            // Replacing the list needs a non-null array; an empty array is accepted as it is.
            set
            {
                // Throws ArgumentNullException before the field is touched, so the previous list
                // stays in place.
                if (value == null)
                    throw new System.ArgumentNullException();

                m_Items = value;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Creates the UI command for this command.
        /// </summary>
        /// <returns></returns>
        public override object CreateUICommand()
        {
            // The controller is what builds menu UI objects, so a command not yet attached to one
            // yields null instead of throwing.
            if (m_UIController == null)
                return null;

            // Passes this command itself rather than just its ids, so the controller gets both the
            // submenu's identity and its Items list.
            return m_UIController.CreateMenuUICommand(this);
        }
        #endregion

        // Fields
        internal int[] m_Items;
    }
    /// <summary>
    /// Implements a sub-menu align command.
    /// </summary>
    public class NSubmenuAlignCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuAlignCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuAlign, "Align", "Align")
        {
            // Writes the field directly rather than through Items. It holds seven ids in all:
            // left, center and right alignment, then tops, middles and bottoms, and one more entry
            // at the end.
            m_Items = new int[]{
				DiagramCommandIds.AlignLeft,
				DiagramCommandIds.AlignCenter,
				DiagramCommandIds.AlignRight,
				DiagramCommandIds.AlignTops,
				DiagramCommandIds.AlignMiddles,
				DiagramCommandIds.AlignBottoms,
                93
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu center command.
    /// </summary>
    public class NSubmenuCenterCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuCenterCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuCenter, "Center", "Center")
        {
            // Two ids, horizontal then vertical centering in the document; both commands act on
            // the current selection's batch layout.
            m_Items = new int[]{
				DiagramCommandIds.CenterInDocumentHorizontally,
				DiagramCommandIds.CenterInDocumentVertically
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu composition command.
    /// </summary>
    public class NSubmenuCompositionCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuCompositionCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuComposition, "Composition", "Composition")
        {
            // Two ids, attaching to and detaching from the anchor, in that order.
            m_Items = new int[]{
				DiagramCommandIds.AttachToAnchor,
				DiagramCommandIds.DetachFromAnchor
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu grouping command.
    /// </summary>
    public class NSubmenuGroupingCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuGroupingCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuGrouping, "Grouping", "Grouping")
        {
            // Group comes before Ungroup, so the entry that builds a group is listed first.
            m_Items = new int[]{
				DiagramCommandIds.Group,
				DiagramCommandIds.Ungroup
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu nudge command.
    /// </summary>
    public class NSubmenuNudgeCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuNudgeCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuNudge, "Nudge", "Nudge")
        {
            // Four nudge directions, ordered up, down, left, right.
            m_Items = new int[]{
				DiagramCommandIds.NudgeUp,
				DiagramCommandIds.NudgeDown,
				DiagramCommandIds.NudgeLeft,
				DiagramCommandIds.NudgeRight
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu operations command.
    /// </summary>
    public class NSubmenuOperationsCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuOperationsCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuOperations, "Operations", "Operations")
        {
            // Four shape operations, ordered union, subtract, intersect, combine.
            m_Items = new int[]{
				DiagramCommandIds.OperationUnion,
				DiagramCommandIds.OperationSubtract,
				DiagramCommandIds.OperationIntersect,
				DiagramCommandIds.OperationCombine
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu order command.
    /// </summary>
    public class NSubmenuOrderCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuOrderCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuOrder, "Order", "Order")
        {
            // Z-order commands run from the strongest move forward to the strongest move back: to
            // front, forward, backward, to back.
            m_Items = new int[]{
				DiagramCommandIds.BringToFront,
				DiagramCommandIds.BringForward,
				DiagramCommandIds.SendBackward,
				DiagramCommandIds.SendToBack
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu rotate or flip command.
    /// </summary>
    public class NSubmenuRotateOrFlipCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuRotateOrFlipCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuRotateOrFlip, "Rotate or Flip", "Rotate or Flip")
        {
            // Both flips are listed before both rotations.
            m_Items = new int[]{
				DiagramCommandIds.FlipHorizontally,
				DiagramCommandIds.FlipVertically,
				DiagramCommandIds.RotateClockwise,
				DiagramCommandIds.RotateCounterclockwise
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu size command.
    /// </summary>
    public class NSubmenuSizeCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuSizeCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuSize, "Size", "Size")
        {
            // Groups the three make-same commands, which size selected shapes against the
            // selection's anchor node, with size to grid, which uses the view grid's origin and
            // used cell size.
            m_Items = new int[]{
				DiagramCommandIds.MakeSameWidth,
				DiagramCommandIds.MakeSameHeight,
				DiagramCommandIds.MakeSameSize,
				DiagramCommandIds.SizeToGrid
            };
        }
        #endregion
    }

    /// <summary>
    /// Implements a sub-menu spacing command.
    /// </summary>
    public class NSubmenuSpacingCommand : NDiagramMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSubmenuSpacingCommand()
            : base(DiagramCommandRanges.SubMenu, DiagramCommandIds.SubmenuSpacing, "Spacing", "Spacing")
        {
            // Horizontal spacing commands come first, then the vertical ones in the same order:
            // equalize, increase, decrease, remove. The increase and decrease commands take their
            // step from the document settings.
            m_Items = new int[]{
				DiagramCommandIds.MakeHorizontalSpacingEqual,
				DiagramCommandIds.IncreaseHorizontalSpacing,
				DiagramCommandIds.DecreaseHorizontalSpacing,
				DiagramCommandIds.RemoveHorizontalSpacing,
				DiagramCommandIds.MakeVerticalSpacingEqual,
				DiagramCommandIds.IncreaseVerticalSpacing,
				DiagramCommandIds.DecreaseVerticalSpacing,
				DiagramCommandIds.RemoveVerticalSpacing
            };
        }
        #endregion
    }
}
