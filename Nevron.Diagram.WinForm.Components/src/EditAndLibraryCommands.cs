using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Diagram.Layout;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;


namespace Nevron.Diagram.WinForm.Components
{
    /// <summary>
    /// Implements an align tops command.
    /// </summary>
    public class NAlignTopsCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NAlignTopsCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.AlignTops, "Align tops", "Align tops")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            // Execute returns quietly when there is no controller, document or view. The document
            // is only tested here, not passed on.
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // The anchor node and the flag are the same values IsEnabled passes to
            // CanAlignVertically, which keeps the button state and the action in step.
            NTransactionResult res = View.Selection.BatchLayout.AlignVertically(View.Selection.AnchorNode, VertAlign.Top, false);
            // The transaction result is handed to the view rather than inspected here, so this
            // command never checks whether the operation succeeded.
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Must pass the same anchor and flag as Execute, or the button state could disagree
            // with what a click does.
            return View.Selection.BatchLayout.CanAlignVertically(View.Selection.AnchorNode, false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a center in document horizontally command.
    /// </summary>
    public class NCenterInDocumentHorizontallyCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NCenterInDocumentHorizontallyCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.CenterInDocumentHorizontally, "Center in document horizontally", "Center in document horizontally")
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // No anchor node is passed here. Centering is requested against the document, not
            // against another selected shape.
            NTransactionResult res = View.Selection.BatchLayout.CenterInDocumentHorizontally(false);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Called with the same flag as Execute.
            return View.Selection.BatchLayout.CanCenterInDocumentHorizontally(false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a center in document vertically command.
    /// </summary>
    public class NCenterInDocumentVerticallyCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NCenterInDocumentVerticallyCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.CenterInDocumentVertically, "Center in document vertically", "Center in document vertically")
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Like the horizontal variant, this call takes no anchor node, only the flag.
            NTransactionResult res = View.Selection.BatchLayout.CenterInDocumentVertically(false);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Uses the same flag as Execute.
            return View.Selection.BatchLayout.CanCenterInDocumentVertically(false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a decrease horizontal spacing command.
    /// </summary>
    public class NDecreaseHorizontalSpacingCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NDecreaseHorizontalSpacingCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.DecreaseHorizontalSpacing, "Decrease horizontal spacing", "Decrease horizontal spacing")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // The step is read from the document settings on every run. A change to
            // HorizontalSpacingStep therefore applies to the next click without rebuilding the
            // command.
            NTransactionResult res = View.Selection.BatchLayout.DecreaseHorizontalSpacing(View.Selection.AnchorNode, document.Settings.HorizontalSpacingStep);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            // Passes the same anchor node and step that Execute uses, so the enabled state is
            // judged on the very call that would run.
            return View.Selection.BatchLayout.CanDecreaseHorizontalSpacing(View.Selection.AnchorNode, document.Settings.HorizontalSpacingStep);
        }
        #endregion
    }

    /// <summary>
	/// Implements a decrease vertical spacing command.
    /// </summary>
    public class NDecreaseVerticalSpacingCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NDecreaseVerticalSpacingCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.DecreaseVerticalSpacing, "Decrease vertical spacing", "Decrease vertical spacing")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // VerticalSpacingStep is read fresh on each run, just as the horizontal commands read
            // HorizontalSpacingStep.
            NTransactionResult res = View.Selection.BatchLayout.DecreaseVerticalSpacing(View.Selection.AnchorNode, document.Settings.VerticalSpacingStep);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            // Uses the same anchor node and vertical step as Execute, so the button state matches
            // the action.
            return View.Selection.BatchLayout.CanDecreaseVerticalSpacing(View.Selection.AnchorNode, document.Settings.VerticalSpacingStep);
        }
        #endregion
    }

    /// <summary>
	/// Implements an increase horizontal spacing command.
    /// </summary>
    public class NIncreaseHorizontalSpacingCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NIncreaseHorizontalSpacingCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.IncreaseHorizontalSpacing, "Increase horizontal spacing", "Increase horizontal spacing")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Increase and decrease both read HorizontalSpacingStep. An increase followed by a
            // decrease therefore uses the same step in each direction.
            NTransactionResult res = View.Selection.BatchLayout.IncreaseHorizontalSpacing(View.Selection.AnchorNode, document.Settings.HorizontalSpacingStep);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            // Uses the same anchor and step as Execute, keeping the enabled state consistent with
            // the action.
            return View.Selection.BatchLayout.CanIncreaseHorizontalSpacing(View.Selection.AnchorNode, document.Settings.HorizontalSpacingStep);
        }
        #endregion
    }

    /// <summary>
	/// Implements an increase vertical spacing command.
    /// </summary>
    public class NIncreaseVerticalSpacingCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NIncreaseVerticalSpacingCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.IncreaseVerticalSpacing, "Increase vertical spacing", "Increase vertical spacing")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Shares VerticalSpacingStep with the decrease command, so both directions use one
            // step value.
            NTransactionResult res = View.Selection.BatchLayout.IncreaseVerticalSpacing(View.Selection.AnchorNode, document.Settings.VerticalSpacingStep);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            // Uses the same arguments as Execute, so the button is tested against the call it will
            // make.
            return View.Selection.BatchLayout.CanIncreaseVerticalSpacing(View.Selection.AnchorNode, document.Settings.VerticalSpacingStep);
        }
        #endregion
    }

    /// <summary>
	/// Implements a makes the horizontal spacing equal command.
    /// </summary>
    public class NMakeHorizontalSpacingEqualCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NMakeHorizontalSpacingEqualCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.MakeHorizontalSpacingEqual, "Make horizontal spacing equal", "Make horizontal spacing equal")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Unlike increase and decrease, this call takes neither an anchor node nor a step.
            NTransactionResult res = View.Selection.BatchLayout.MakeHorizontalSpacingEqual();
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // No arguments are passed, matching the Execute call.
            return View.Selection.BatchLayout.CanMakeHorizontalSpacingEqual();
        }
        #endregion
    }

    /// <summary>
	/// Implements a make same height command.
    /// </summary>
    public class NMakeSameHeightCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NMakeSameHeightCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.MakeSameHeight, "Make same height", "Make same height")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Passes the anchor node and the flag. CanMakeSameHeight in IsEnabled receives the
            // same two values.
            NTransactionResult res = View.Selection.BatchLayout.MakeSameHeight(View.Selection.AnchorNode, false);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Must stay in step with the arguments used in Execute.
            return View.Selection.BatchLayout.CanMakeSameHeight(View.Selection.AnchorNode, false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a make same size command.
    /// </summary>
    public class NMakeSameSizeCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NMakeSameSizeCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.MakeSameSize, "Make same size", "Make same size")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Uses the same anchor node and flag as the width and height commands.
            NTransactionResult res = View.Selection.BatchLayout.MakeSameSize(View.Selection.AnchorNode, false);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Uses the same arguments as Execute.
            return View.Selection.BatchLayout.CanMakeSameSize(View.Selection.AnchorNode, false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a make same width command.
    /// </summary>
    public class NMakeSameWidthCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NMakeSameWidthCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.MakeSameWidth, "Make same width", "Make same width")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Passes the anchor node and the flag, the same pair that IsEnabled checks.
            NTransactionResult res = View.Selection.BatchLayout.MakeSameWidth(View.Selection.AnchorNode, false);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            return View.Selection.BatchLayout.CanMakeSameWidth(View.Selection.AnchorNode, false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a make vertical spacing equal command.
    /// </summary>
    public class NMakeVerticalSpacingEqualCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NMakeVerticalSpacingEqualCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.MakeVerticalSpacingEqual, "Make vertical spacing equal", "Make vertical spacing equal")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Like its horizontal counterpart, this call takes no anchor node and no step.
            NTransactionResult res = View.Selection.BatchLayout.MakeVerticalSpacingEqual();
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            return View.Selection.BatchLayout.CanMakeVerticalSpacingEqual();
        }
        #endregion
    }
    /// <summary>
    /// Implements a remove horizontal spacing command.
    /// </summary>
    public class NRemoveHorizontalSpacingCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NRemoveHorizontalSpacingCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.RemoveHorizontalSpacing, "Remove horizontal spacing", "Remove horizontal spacing")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            
            if (document == null || View == null)
                return;

            // Removing spacing takes the anchor node but no step, unlike increase and decrease.
            NTransactionResult res = View.Selection.BatchLayout.RemoveHorizontalSpacing(View.Selection.AnchorNode);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Passes the same anchor node as Execute.
            return View.Selection.BatchLayout.CanRemoveHorizontalSpacing(View.Selection.AnchorNode);
        }
        #endregion
    }

    /// <summary>
	/// Implements a remove vertical spacing command.
    /// </summary>
    public class NRemoveVerticalSpacingCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NRemoveVerticalSpacingCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.RemoveVerticalSpacing, "Remove vertical spacing", "Remove vertical spacing")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            if (document == null || View == null)
                return;

            // Takes only the anchor node, matching CanRemoveVerticalSpacing in IsEnabled.
            NTransactionResult res = View.Selection.BatchLayout.RemoveVerticalSpacing(View.Selection.AnchorNode);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            return View.Selection.BatchLayout.CanRemoveVerticalSpacing(View.Selection.AnchorNode);
        }
        #endregion
    }

    /// <summary>
	/// Implements a show a dialog with force directed layout command.
    /// </summary>
    public class NShowForceDirectedLayoutDialogCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NShowForceDirectedLayoutDialogCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.ShowForceDirectedLayoutDialog, "Force directed layout...", "Force directed layout")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // Enabled checks only the controller and the document. Execute additionally needs
                // a view and returns without a dialog when there is none.
                if (m_UIController == null || m_UIController.Document == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            if (document == null || View == null)
                return;

            // The layout is built for this document and takes the document's Resolution and
            // MeasurementUnit, so it works in the same resolution and unit as the drawing.
            NForceDirectedLayout layout = new NForceDirectedLayout(document);
            layout.Resolution = document.Resolution;
            layout.MeasurementUnit = document.MeasurementUnit;
            // The dialog receives only the selected nodes, not every node in the document.
            layout.ShowDialog(View.Selection.Nodes);
        }
        #endregion
    }

    /// <summary>
	/// Implements a show a dialog with table layout command.
    /// </summary>
    public class NShowTableLayoutDialogCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NShowTableLayoutDialogCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.ShowTableLayoutDialog, "Table layout...", "Table layout")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // The view is not checked here. Execute returns quietly when it is missing, even
                // though the command shows as enabled.
                if (m_UIController == null || m_UIController.Document == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            if (document == null || View == null)
                return;

            // As with the force directed dialog, resolution and unit are copied from the document
            // before the dialog opens.
            NTableLayout layout = new NTableLayout(document);
            layout.Resolution = document.Resolution;
            layout.MeasurementUnit = document.MeasurementUnit;
            // Only the current selection is handed to the dialog.
            layout.ShowDialog(View.Selection.Nodes);
        }
        #endregion
    }

    /// <summary>
	/// Implements a show a dialog with tree layout command.
    /// </summary>
    public class NShowTreeLayoutDialogCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NShowTreeLayoutDialogCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.ShowTreeLayoutDialog, "Tree layout...", "Tree layout")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // Enabled depends only on the controller and the document, not on the view or the
                // selection.
                if (m_UIController == null || m_UIController.Document == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingView View = m_UIController.m_View;
            NDrawingDocument document = m_UIController.Document;
            if (document == null || View == null)
                return;

            // Resolution and unit are set before ShowDialog, so the dialog opens with the
            // document's settings already in place.
            NTreeLayout layout = new NTreeLayout(document);
            layout.Resolution = document.Resolution;
            layout.MeasurementUnit = document.MeasurementUnit;

            // The selected nodes are passed to the tree layout dialog.
            layout.ShowDialog(View.Selection.Nodes);
        }
        #endregion
    }

    /// <summary>
    /// Implements a size to grid command.
    /// </summary>
    public class NSizeToGridCommand : NBatchButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSizeToGridCommand()
            : base(DiagramCommandRanges.Edit, DiagramCommandIds.SizeToGrid, "Size to grid", "Size to grid")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NDrawingDocument document = m_UIController.Document;
            NDrawingView View = m_UIController.m_View;
            
            if (document == null || View == null)
                return;

            // The grid origin and used cell size are read on each run, so sizing follows the grid
            // as it is configured at that moment.
            NTransactionResult res = View.Selection.BatchLayout.SizeToGrid(View.Grid.Origin, View.Grid.GetUsedCellSize(), false);
            View.ProcessTransactionResult(res);
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        protected override bool IsEnabled()
        {
            NDrawingView View = m_UIController.m_View;
            // Passes the same origin, cell size and flag as Execute, so the enabled state matches
            // the sizing call.
            return View.Selection.BatchLayout.CanSizeToGrid(View.Grid.Origin, View.Grid.GetUsedCellSize(), false);
        }
        #endregion
    }

    /// <summary>
	/// Implements a close library command.
    /// </summary>
    public class NCloseLibraryCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NCloseLibraryCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.CloseLibrary, "Close library...", "Close library")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Enabled only while the browser holds more than one child control. With one or
                // none, this command and Save library both stay disabled.
                return libBrowser.Controls.Count > 1;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;

            // The group the context menu was opened for takes precedence. The expanded group is
            // only the fallback, so the command can act on a group other than the one currently
            // expanded.
            NLibraryGroup currentGroup = libBrowser.ContextMenuGroup;
            if (currentGroup == null)
                currentGroup = libBrowser.ExpandedGroup;

            // With no group found by either rule, nothing is closed. An enabled button can
            // therefore still do nothing here.
            if (currentGroup == null)
                return;

            libBrowser.CloseLibraryGroup(currentGroup);
        }
        #endregion
    }

    /// <summary>
	/// Implements a library view style icon/details command.
    /// </summary>
    public class NLibraryViewStyleIconsAndDetailsCommand : NDiagramCheckButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NLibraryViewStyleIconsAndDetailsCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.LibraryViewStyleIconsAndDetails, "Icons and Details", "Icons and Details")
        {
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        #endregion

        #region Overrides

        public override bool Enabled
        {
            get
            {
                // Enabled needs only a controller and a browser. Checked and Execute repeat these
                // null checks, so each of them stays correct when the browser is missing.
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Returns true if the command is checked, false otherwise
        /// </summary>
        public override bool Checked
        {
            get
            {
                // Without a controller or a browser, the command reads as unchecked instead of
                // throwing.
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Each view style command reports checked only when ViewStyle equals its own
                // value. Of the five view style commands, at most one can show as checked at any
                // time.
                return libBrowser.ViewStyle == LibraryViewStyle.IconsAndDetails;

            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;

            // Setting the style is also what unchecks the other view style commands, because their
            // Checked getters read this same property.
            libBrowser.ViewStyle = LibraryViewStyle.IconsAndDetails;
        }
        #endregion
    }

    /// <summary>
	/// Implements a library view style icons and names command.
    /// </summary>
    public class NLibraryViewStyleIconsAndNamesCommand : NDiagramCheckButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NLibraryViewStyleIconsAndNamesCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.LibraryViewStyleIconsAndNames, "Icons and Names", "Icons and Names")
        {
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        #endregion

        #region Overrides

        public override bool Enabled
        {
            get
            {
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Returns true if the command is checked, false otherwise
        /// </summary>
        public override bool Checked
        {
            get
            {
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Checked only when the browser is in IconsAndNames style.
                return libBrowser.ViewStyle == LibraryViewStyle.IconsAndNames;

            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;

            // Assigning this style unchecks the other four view style commands on their next
            // query.
            libBrowser.ViewStyle = LibraryViewStyle.IconsAndNames;
        }
        #endregion
    }

    /// <summary>
	/// Implements a library view style icons only command.
    /// </summary>
    public class NLibraryViewStyleIconsOnlyCommand : NDiagramCheckButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NLibraryViewStyleIconsOnlyCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.LibraryViewStyleIconsOnly, "Icons Only", "Icons Only")
        {
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>
        #endregion

        #region Overrides

        public override bool Enabled
        {
            get
            {
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Returns true if the command is checked, false otherwise
        /// </summary>
        public override bool Checked
        {
            get
            {
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Checked only when the browser is in IconsOnly style.
                return libBrowser.ViewStyle == LibraryViewStyle.IconsOnly;

            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;
            // No comparison with the current style is made; the value is assigned on every run.
            libBrowser.ViewStyle = LibraryViewStyle.IconsOnly;
        }
        #endregion
    }

    /// <summary>
	/// Implements a library view style icons list command.
    /// </summary>
    public class NLibraryViewStyleListCommand : NDiagramCheckButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NLibraryViewStyleListCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.LibraryViewStyleList, "List", "List")
        {
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>

        #endregion

        #region Overrides

        public override bool Enabled
        {
            get
            {
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Returns true if the command is checked, false otherwise
        /// </summary>
        public override bool Checked
        {
            get
            {
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Checked only when the browser is in List style.
                return libBrowser.ViewStyle == LibraryViewStyle.List;

            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;
            // Assigning List makes this the single checked view style command.
            libBrowser.ViewStyle = LibraryViewStyle.List;
        }
        #endregion
    }

    /// <summary>
	/// Implements a library view style thumbnails command.
    /// </summary>
    public class NLibraryViewStyleThumbnailsCommand : NDiagramCheckButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NLibraryViewStyleThumbnailsCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.LibraryViewStyleThumbnails, "Thumbnails", "Thumbnails")
        {
        }

        /// <summary>
        /// Returns true if the command is enabled, false otherwise.
        /// </summary>

        #endregion

        #region Overrides

        public override bool Enabled
        {
            get
            {
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Returns true if the command is checked, false otherwise
        /// </summary>
        public override bool Checked
        {
            get
            {
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Checked only when the browser is in Thumbnails style.
                return libBrowser.ViewStyle == LibraryViewStyle.Thumbnails;

            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;
            // Assigning Thumbnails makes this the single checked view style command.
            libBrowser.ViewStyle = LibraryViewStyle.Thumbnails;
        }
        #endregion
    }

    /// <summary>
	/// Implements a new library command.
    /// </summary>
    public class NNewLibraryCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NNewLibraryCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.NewLibrary, "New library", "New library")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // Needs only a controller and a browser. Unlike Save and Close library, it does
                // not depend on how many groups are already open.
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;

            // Every new group gets the same fixed caption, so creating several libraries in a row
            // gives several groups with identical names.
            NLibraryGroup group = libBrowser.NewEmptyLibraryGroup("New library");
            // The group is marked active right after it is created, before anything else can run
            // against the browser.
            group.Active = true;
        }
        #endregion
    }

    /// <summary>
	/// Implements a open library command.
    /// </summary>
    public class NOpenLibraryCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NOpenLibraryCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.OpenLibrary, "Open library...", "Open library")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // Enabled whenever a browser exists, including when no library is open yet.
                if (m_UIController == null || m_UIController.m_LibraryBrowser == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;

            // Choosing and loading the library is left to the browser. This command passes no file
            // name.
            libBrowser.OpenLibraryGroup();
        }
        #endregion
    }

    /// <summary>
	/// Implements a save library command.
    /// </summary>
    public class NSaveLibraryCommand : NDiagramButtonCommand
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NSaveLibraryCommand()
            : base(DiagramCommandRanges.Library, DiagramCommandIds.SaveLibrary, "Save library...", "Save library")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Enables/disabled the command.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                if (m_UIController == null)
                    return false;

                NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
                if (libBrowser == null)
                    return false;

                // Uses the same rule as Close library: more than one child control must be present
                // before Save library is enabled.
                return libBrowser.Controls.Count > 1;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        #endregion

        #region Overrides

        public override void Execute()
        {
            if (m_UIController == null)
                return;

            NLibraryBrowser libBrowser = m_UIController.m_LibraryBrowser;
            if (libBrowser == null)
                return;

            // Uses the same choice as Close library. The context menu group wins over the expanded
            // group, and the expanded group is used only when no context menu group is set.
            NLibraryGroup currentGroup = libBrowser.ContextMenuGroup;
            if (currentGroup == null)
                currentGroup = libBrowser.ExpandedGroup;

            // When neither rule yields a group, the command returns without saving, even though it
            // was enabled.
            if (currentGroup == null)
                return;

            // Saving is left entirely to the group. This command shows no dialog of its own and
            // passes no path.
            currentGroup.SaveLibrary();
        }
        #endregion
    }
}
