/*
 * A Windows Forms panel that lets the user page the vertical and horizontal axes of a chart.
 * Initialize builds a point chart from ten random points, with both coordinates in -100..100, and
 * copies each ruler's paging state into the sliders. The "Left Axis" group drives the PrimaryY
 * ruler and the "Bottom Axis" group drives the PrimaryX ruler. Each change handler first writes
 * one ruler property and then calls the two update methods for its axis. Those methods enable the
 * matching controls, recompute the page index range, refresh the readouts and redraw the chart.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using Nevron.Examples.Framework.WinForm;

namespace Nevron.Examples.Chart.WinForm
{
	/// <summary>
	/// Example for <see cref="NAxis"/>.
	/// </summary>
	public class NAxisPagingUC : NExampleBaseUC
	{
		#region Constructors and Destructors

		public NAxisPagingUC()
		{
			this.Load += new System.EventHandler(this.NAxisPagingUC_Load);
            
			// This call is required by the Windows.Forms Designer.
			components = null;
			// The combo boxes are filled after InitializeComponent because they are created there.
			InitializeComponent();

			// Fill the current page mode combo box
			LCurPageMode.FillFromEnum(typeof(RulerCurrentPageMode));
			// The handlers cast SelectedIndex straight to these enum types, so each item's
			// position in the combo box must match its enum's underlying value.
			LPageMode.FillFromEnum(typeof(RulerPagingMode));

			// Fill the current page mode combo box
			BCurPageMode.FillFromEnum(typeof(RulerCurrentPageMode));
			BPageMode.FillFromEnum(typeof(RulerPagingMode));
		}

		protected override void Dispose( bool disposing )
		{
			// components is set to null in the constructor and is never assigned afterwards, so
			// the check guards against disposing a null container.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Public Overrides

		internal override void GetToolbarConfig(NToolbarConfig tbc)
		{
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NAxisPagingUC));
            this.groupBox1 = new Nevron.UI.WinForm.Controls.NGroupBox();
            this.LCurPageValueLabel = new System.Windows.Forms.Label();
            this.LCurPageIndexLabel = new System.Windows.Forms.Label();
            this.LPageSizeLabel = new System.Windows.Forms.Label();
            this.LPageCountLabel = new System.Windows.Forms.Label();
            this.LCurPageIndex = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.LCurPageValue = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.LPageCount = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.LPageSize = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.LCurPageMode = new Nevron.UI.WinForm.Controls.NComboBox();
            this.LPageMode = new Nevron.UI.WinForm.Controls.NComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new Nevron.UI.WinForm.Controls.NGroupBox();
            this.BCurPageValueLabel = new System.Windows.Forms.Label();
            this.BCurPageIndexLabel = new System.Windows.Forms.Label();
            this.BPageSizeLabel = new System.Windows.Forms.Label();
            this.BPageCountLabel = new System.Windows.Forms.Label();
            this.BCurPageIndex = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.BCurPageValue = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.BPageCount = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.BPageSize = new Nevron.UI.WinForm.Controls.NHScrollBar();
            this.BCurPageMode = new Nevron.UI.WinForm.Controls.NComboBox();
            this.BPageMode = new Nevron.UI.WinForm.Controls.NComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LCurPageValueLabel);
            this.groupBox1.Controls.Add(this.LCurPageIndexLabel);
            this.groupBox1.Controls.Add(this.LPageSizeLabel);
            this.groupBox1.Controls.Add(this.LPageCountLabel);
            this.groupBox1.Controls.Add(this.LCurPageIndex);
            this.groupBox1.Controls.Add(this.LCurPageValue);
            this.groupBox1.Controls.Add(this.LPageCount);
            this.groupBox1.Controls.Add(this.LPageSize);
            this.groupBox1.Controls.Add(this.LCurPageMode);
            this.groupBox1.Controls.Add(this.LPageMode);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ImageIndex = 0;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(140, 285);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Left Axis";
            // 
            // LCurPageValueLabel
            // 
            this.LCurPageValueLabel.Location = new System.Drawing.Point(91, 256);
            this.LCurPageValueLabel.Name = "LCurPageValueLabel";
            this.LCurPageValueLabel.Size = new System.Drawing.Size(32, 16);
            this.LCurPageValueLabel.TabIndex = 16;
            this.LCurPageValueLabel.Text = "label7";
            // 
            // LCurPageIndexLabel
            // 
            this.LCurPageIndexLabel.Location = new System.Drawing.Point(91, 211);
            this.LCurPageIndexLabel.Name = "LCurPageIndexLabel";
            this.LCurPageIndexLabel.Size = new System.Drawing.Size(32, 16);
            this.LCurPageIndexLabel.TabIndex = 15;
            this.LCurPageIndexLabel.Text = "label7";
            // 
            // LPageSizeLabel
            // 
            this.LPageSizeLabel.Location = new System.Drawing.Point(91, 127);
            this.LPageSizeLabel.Name = "LPageSizeLabel";
            this.LPageSizeLabel.Size = new System.Drawing.Size(32, 16);
            this.LPageSizeLabel.TabIndex = 14;
            this.LPageSizeLabel.Text = "label7";
            // 
            // LPageCountLabel
            // 
            this.LPageCountLabel.Location = new System.Drawing.Point(91, 87);
            this.LPageCountLabel.Name = "LPageCountLabel";
            this.LPageCountLabel.Size = new System.Drawing.Size(32, 16);
            this.LPageCountLabel.TabIndex = 12;
            this.LPageCountLabel.Text = "label7";
            // 
            // LCurPageIndex
            // 
            this.LCurPageIndex.LargeChange = 1;
            this.LCurPageIndex.Location = new System.Drawing.Point(11, 211);
            this.LCurPageIndex.Name = "LCurPageIndex";
            this.LCurPageIndex.Size = new System.Drawing.Size(72, 16);
            this.LCurPageIndex.TabIndex = 11;
            this.LCurPageIndex.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.LCurPageIndex_Scroll);
            // 
            // LCurPageValue
            // 
            this.LCurPageValue.LargeChange = 1;
            this.LCurPageValue.Location = new System.Drawing.Point(11, 256);
            this.LCurPageValue.Maximum = 200;
            this.LCurPageValue.Name = "LCurPageValue";
            this.LCurPageValue.Size = new System.Drawing.Size(72, 16);
            this.LCurPageValue.TabIndex = 10;
            this.LCurPageValue.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.LCurPageValue_Scroll);
            // 
            // LPageCount
            // 
            this.LPageCount.LargeChange = 1;
            this.LPageCount.Location = new System.Drawing.Point(11, 87);
            this.LPageCount.Maximum = 10;
            this.LPageCount.Minimum = 1;
            this.LPageCount.Name = "LPageCount";
            this.LPageCount.Size = new System.Drawing.Size(72, 16);
            this.LPageCount.TabIndex = 9;
            this.LPageCount.Value = 1;
            this.LPageCount.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.LPageCount_Scroll);
            // 
            // LPageSize
            // 
            this.LPageSize.LargeChange = 1;
            this.LPageSize.Location = new System.Drawing.Point(11, 127);
            this.LPageSize.Minimum = 1;
            this.LPageSize.Name = "LPageSize";
            this.LPageSize.Size = new System.Drawing.Size(72, 16);
            this.LPageSize.TabIndex = 8;
            this.LPageSize.Value = 1;
            this.LPageSize.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.LPageSize_Scroll);
            // 
            // LCurPageMode
            // 
            this.LCurPageMode.Location = new System.Drawing.Point(11, 167);
            this.LCurPageMode.Name = "LCurPageMode";
            this.LCurPageMode.Size = new System.Drawing.Size(112, 21);
            this.LCurPageMode.TabIndex = 7;
            this.LCurPageMode.SelectedIndexChanged += new System.EventHandler(this.LCurPageMode_SelectedIndexChanged);
            // 
            // LPageMode
            // 
            this.LPageMode.Location = new System.Drawing.Point(11, 38);
            this.LPageMode.Name = "LPageMode";
            this.LPageMode.Size = new System.Drawing.Size(112, 21);
            this.LPageMode.TabIndex = 6;
            this.LPageMode.SelectedIndexChanged += new System.EventHandler(this.LPageMode_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(11, 238);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "Current Page Value:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(11, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 16);
            this.label5.TabIndex = 4;
            this.label5.Text = "Current Page Index:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(11, 151);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 16);
            this.label4.TabIndex = 3;
            this.label4.Text = "Current Page Mode:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(11, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 16);
            this.label3.TabIndex = 2;
            this.label3.Text = "Page Size:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(11, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Page Count:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Page Mode:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.BCurPageValueLabel);
            this.groupBox2.Controls.Add(this.BCurPageIndexLabel);
            this.groupBox2.Controls.Add(this.BPageSizeLabel);
            this.groupBox2.Controls.Add(this.BPageCountLabel);
            this.groupBox2.Controls.Add(this.BCurPageIndex);
            this.groupBox2.Controls.Add(this.BCurPageValue);
            this.groupBox2.Controls.Add(this.BPageCount);
            this.groupBox2.Controls.Add(this.BPageSize);
            this.groupBox2.Controls.Add(this.BCurPageMode);
            this.groupBox2.Controls.Add(this.BPageMode);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.ImageIndex = 0;
            this.groupBox2.Location = new System.Drawing.Point(9, 300);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(139, 285);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Bottom Axis";
            // 
            // BCurPageValueLabel
            // 
            this.BCurPageValueLabel.Location = new System.Drawing.Point(91, 256);
            this.BCurPageValueLabel.Name = "BCurPageValueLabel";
            this.BCurPageValueLabel.Size = new System.Drawing.Size(32, 16);
            this.BCurPageValueLabel.TabIndex = 32;
            this.BCurPageValueLabel.Text = "label7";
            // 
            // BCurPageIndexLabel
            // 
            this.BCurPageIndexLabel.Location = new System.Drawing.Point(91, 211);
            this.BCurPageIndexLabel.Name = "BCurPageIndexLabel";
            this.BCurPageIndexLabel.Size = new System.Drawing.Size(32, 16);
            this.BCurPageIndexLabel.TabIndex = 31;
            this.BCurPageIndexLabel.Text = "label7";
            // 
            // BPageSizeLabel
            // 
            this.BPageSizeLabel.Location = new System.Drawing.Point(91, 127);
            this.BPageSizeLabel.Name = "BPageSizeLabel";
            this.BPageSizeLabel.Size = new System.Drawing.Size(32, 16);
            this.BPageSizeLabel.TabIndex = 30;
            this.BPageSizeLabel.Text = "label7";
            // 
            // BPageCountLabel
            // 
            this.BPageCountLabel.Location = new System.Drawing.Point(91, 87);
            this.BPageCountLabel.Name = "BPageCountLabel";
            this.BPageCountLabel.Size = new System.Drawing.Size(32, 16);
            this.BPageCountLabel.TabIndex = 29;
            this.BPageCountLabel.Text = "label7";
            // 
            // BCurPageIndex
            // 
            this.BCurPageIndex.LargeChange = 1;
            this.BCurPageIndex.Location = new System.Drawing.Point(11, 211);
            this.BCurPageIndex.Name = "BCurPageIndex";
            this.BCurPageIndex.Size = new System.Drawing.Size(72, 16);
            this.BCurPageIndex.TabIndex = 28;
            this.BCurPageIndex.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.BCurPageIndex_Scroll);
            // 
            // BCurPageValue
            // 
            this.BCurPageValue.LargeChange = 1;
            this.BCurPageValue.Location = new System.Drawing.Point(11, 256);
            this.BCurPageValue.Maximum = 200;
            this.BCurPageValue.Name = "BCurPageValue";
            this.BCurPageValue.Size = new System.Drawing.Size(72, 16);
            this.BCurPageValue.TabIndex = 27;
            this.BCurPageValue.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.BCurPageValue_Scroll);
            // 
            // BPageCount
            // 
            this.BPageCount.LargeChange = 1;
            this.BPageCount.Location = new System.Drawing.Point(11, 87);
            this.BPageCount.Maximum = 10;
            this.BPageCount.Minimum = 1;
            this.BPageCount.Name = "BPageCount";
            this.BPageCount.Size = new System.Drawing.Size(72, 16);
            this.BPageCount.TabIndex = 26;
            this.BPageCount.Value = 1;
            this.BPageCount.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.BPageCount_Scroll);
            // 
            // BPageSize
            // 
            this.BPageSize.LargeChange = 1;
            this.BPageSize.Location = new System.Drawing.Point(11, 127);
            this.BPageSize.Minimum = 1;
            this.BPageSize.Name = "BPageSize";
            this.BPageSize.Size = new System.Drawing.Size(72, 16);
            this.BPageSize.TabIndex = 25;
            this.BPageSize.Value = 1;
            this.BPageSize.ValueChanged += new Nevron.UI.WinForm.Controls.ScrollBarEventHandler(this.BPageSize_Scroll);
            // 
            // BCurPageMode
            // 
            this.BCurPageMode.Location = new System.Drawing.Point(11, 167);
            this.BCurPageMode.Name = "BCurPageMode";
            this.BCurPageMode.Size = new System.Drawing.Size(112, 21);
            this.BCurPageMode.TabIndex = 24;
            this.BCurPageMode.SelectedIndexChanged += new System.EventHandler(this.BCurPageMode_SelectedIndexChanged);
            // 
            // BPageMode
            // 
            this.BPageMode.Location = new System.Drawing.Point(11, 38);
            this.BPageMode.Name = "BPageMode";
            this.BPageMode.Size = new System.Drawing.Size(112, 21);
            this.BPageMode.TabIndex = 23;
            this.BPageMode.SelectedIndexChanged += new System.EventHandler(this.BPageMode_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(11, 238);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(112, 16);
            this.label11.TabIndex = 22;
            this.label11.Text = "Current Page Value:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(11, 194);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 16);
            this.label12.TabIndex = 21;
            this.label12.Text = "Current Page Index:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(11, 151);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(112, 16);
            this.label13.TabIndex = 20;
            this.label13.Text = "Current Page Mode:";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(11, 110);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(112, 16);
            this.label14.TabIndex = 19;
            this.label14.Text = "Page Size:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(11, 69);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(112, 16);
            this.label15.TabIndex = 18;
            this.label15.Text = "Page Count:";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(11, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(112, 16);
            this.label16.TabIndex = 17;
            this.label16.Text = "Page Mode:";
            // 
            // NAxisPagingUC
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "NAxisPagingUC";
            this.Size = new System.Drawing.Size(158, 593);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Public Overrides

		/// <summary>
		/// Builds the chart, then seeds each selector and slider from its ruler so the controls
		/// start out matching the axes.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// Configure background style
			m_ChartControl.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.DiagonalUp, GradientVariant.Variant4, 
				Color.White, Color.Thistle);
            
			// Add a label
			NLabel label = m_ChartControl.Labels.AddHeader("Axis Paging");
			label.TextStyle.FontStyle = new NFontStyle("Palatino Linotype", 18f, FontStyle.Italic);
			label.TextStyle.FillStyle = new NColorFillStyle(Color.MidnightBlue);
			label.TextStyle.ShadowStyle.Type = ShadowType.Solid;
			label.TextStyle.ShadowStyle.Color = Color.White;

			label.ContentAlignment = ContentAlignment.BottomRight;
			// With bottom-right alignment, the header is placed 2% of the parent's size away from
			// the anchor point.
			label.Location = new NPointL(new NLength(2f, NRelativeUnit.ParentPercentage), new NLength(2f, NRelativeUnit.ParentPercentage));

			// Cache the all m_Chart object
			m_Chart = m_ChartControl.Charts[0];

			// Configure the X-axis scale mode
			m_Chart.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.Full;

			// Add series
			m_Point = (NPointSeries)m_Chart.Series.Add(SeriesType.Point);
			// With X values on, the series is placed by numeric X as well as Y, so both axes carry
			// data spread over -100..100, the 200-unit span the update methods divide by.
			m_Point.UseXValues = true;

			// Fill the series with random data
			m_Point.Values.FillRandomRange(Nevron.Examples.Framework.WinForm.NExampleUserControl.Random, 10, -100, 100);
			m_Point.XValues.FillRandomRange(Nevron.Examples.Framework.WinForm.NExampleUserControl.Random, 10, -100, 100);

			// Index 0 is the paging mode the update methods treat as paging off, so both axes
			// start unpaged.
			LPageMode.SelectedIndex = 0;
			LCurPageMode.SelectedIndex = 0;
			// Conversion.Fix truncates toward zero, so the ruler's page count is cut to a whole
			// number before it becomes the slider value.
			LPageCount.Value = Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryY).Ruler.PageCount);
			// Fix drops the fraction first, so a page size of 12.7 becomes 12.0, and the round and
			// cast then yield 12.
			LPageSize.Value = (int)Math.Round(Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryY).Ruler.PageSize));
			LCurPageIndex.Value = Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryY).Ruler.CurrentPageIndex);
			// The begin value is shifted by 100 into the slider's 0..200 range, so a begin value
			// of -70 puts the slider at 30.
			LCurPageValue.Value = (int)Math.Round(Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryY).Ruler.CurrentPageBeginValue)) + 100;

			BPageMode.SelectedIndex = 0;
			BCurPageMode.SelectedIndex = 0;
			BPageCount.Value = Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryX).Ruler.PageCount);
			BPageSize.Value = (int)Math.Round(Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryX).Ruler.PageSize));
			BCurPageIndex.Value = Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryX).Ruler.CurrentPageIndex);
			// Same +100 shift as the vertical axis; a horizontal begin value of 100 puts the
			// slider at its maximum of 200.
			BCurPageValue.Value = (int)Math.Round(Conversion.Fix(m_Chart.Axis(StandardAxis.PrimaryX).Ruler.CurrentPageBeginValue)) + 100;
		}
        
		#endregion

		#region Update Methods

		/// <summary>
		/// Syncs the vertical paging sliders with the selected paging mode, shows their values and
		/// redraws the chart with the ruler settings the caller has just written.
		/// </summary>
		private void UpdateLPageModeControls()
		{
			// The count slider is active only in paging mode 1 and the size slider only in mode 2;
			// the labels still show both values.
			LPageCount.Enabled = LPageMode.SelectedIndex == 1;
			LPageSize.Enabled = LPageMode.SelectedIndex == 2;

			// The readouts are written even when a slider is disabled, so both the count and the
			// size stay visible.
			LPageCountLabel.Text = LPageCount.Value.ToString();
			LPageSizeLabel.Text = LPageSize.Value.ToString();

			m_ChartControl.Refresh();
		}
		/// <summary>
		/// Enables the vertical current page controls, bounds the index slider to the pages that
		/// exist and shows the current index and begin value.
		/// </summary>
		private void UpdateLCurrentPageControls()
		{
			// Index 0 of the paging mode turns paging off, so every current page control is
			// disabled and its readout is cleared.
			if (LPageMode.SelectedIndex == 0)
			{
				LCurPageMode.Enabled = false;
				LCurPageIndex.Enabled = false;
				LCurPageValue.Enabled = false;

				LCurPageIndexLabel.Text = "";
				LCurPageValueLabel.Text = "";
			}
			else
			{
				LCurPageMode.Enabled = true;
				// Only one way of choosing the current page is active at a time: index 0 selects
				// by page index and index 1 by begin value.
				LCurPageIndex.Enabled = LCurPageMode.SelectedIndex == 0;
				LCurPageValue.Enabled = LCurPageMode.SelectedIndex == 1;

				// Only modes 1 and 2 set a maximum; any other index leaves the slider's previous
				// maximum in place.
				switch (LPageMode.SelectedIndex)
				{
					case 1:
						// Page indexes are zero based, so the last index is count - 1; the count
						// slider's minimum of 1 keeps this maximum at 0 or above.
						LCurPageIndex.Maximum = LPageCount.Value - 1;
						break;
					case 2:
						// In page size mode the page count is the 200-unit data span divided by
						// the size, rounded: a size of 30 gives 200 / 30 = 6.67, which rounds to 7
						// pages, so the index maximum becomes 6.
						int pageCount = (int)Math.Round(200.0 / LPageSize.Value);
						// Math.Round rounds halves to even, so a size of 80 gives 2.5, which
						// becomes 2 pages and a maximum index of 1.
						LCurPageIndex.Maximum = pageCount - 1;              
						break;
				}

				// The readout is written after the new maximum, so it shows the slider's value
				// under the recomputed range.
				LCurPageIndexLabel.Text = LCurPageIndex.Value.ToString();
				// The slider runs 0..200 and is shifted by 100 to show the begin value on the data
				// range -100..100, so a slider value of 30 displays as -70.
				LCurPageValueLabel.Text = (LCurPageValue.Value - 100).ToString();

				m_ChartControl.Refresh();
			}
		}
		/// <summary>
		/// Horizontal counterpart of UpdateLPageModeControls: the count slider is active in mode 1
		/// and the size slider in mode 2, and both readouts are refreshed.
		/// </summary>
		private void UpdateBPageModeControls()
		{
			BPageCount.Enabled = BPageMode.SelectedIndex == 1;
			BPageSize.Enabled = BPageMode.SelectedIndex == 2;

			BPageCountLabel.Text = BPageCount.Value.ToString();
			BPageSizeLabel.Text = BPageSize.Value.ToString();

			m_ChartControl.Refresh();
		}
		/// <summary>
		/// Horizontal counterpart of UpdateLCurrentPageControls, keeping the index slider within
		/// the bottom axis's page range.
		/// </summary>
		private void UpdateBCurrentPageControls()
		{
			// Index 0 means the bottom axis is not paged, so every current page control is
			// disabled and its readout is blanked.
			if (BPageMode.SelectedIndex == 0)
			{
				BCurPageMode.Enabled = false;
				BCurPageIndex.Enabled = false;
				BCurPageValue.Enabled = false;

				BCurPageIndexLabel.Text = "";
				BCurPageValueLabel.Text = "";
			}
			else
			{
				BCurPageMode.Enabled = true;
				// Index 0 of the current page mode selects by page index and index 1 by begin
				// value; only one of the two sliders is active.
				BCurPageIndex.Enabled = BCurPageMode.SelectedIndex == 0;
				BCurPageValue.Enabled = BCurPageMode.SelectedIndex == 1;

				switch (BPageMode.SelectedIndex)
				{
					case 1:
						// With a count of 1 the maximum index is 0, so the single page is the only
						// choice.
						BCurPageIndex.Maximum = BPageCount.Value - 1;
						break;
					case 2:
						// Uses the same 200-unit span as the vertical axis; a size of 100 gives 2
						// pages and a maximum index of 1.
						int pageCount = (int)Math.Round(200.0 / BPageSize.Value);
						BCurPageIndex.Maximum = pageCount - 1;              
						break;
				}

				BCurPageIndexLabel.Text = BCurPageIndex.Value.ToString();
				// Shows the begin value on the -100..100 data range by removing the slider's 100
				// offset.
				BCurPageValueLabel.Text = (BCurPageValue.Value - 100).ToString();

				m_ChartControl.Refresh();
			}
		}
        
		#endregion

		#region Event Handlers

		private void NAxisPagingUC_Load(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Casts the combo position to RulerPagingMode, which depends on the item order set by
		/// FillFromEnum in the constructor.
		/// </summary>
		private void LPageMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Update the PagingMode property
			m_Chart.Axis(StandardAxis.PrimaryY).Ruler.PagingMode = (RulerPagingMode)LPageMode.SelectedIndex;

			// The paging controls are updated before the current page controls because the index
			// maximum is derived from the page count or page size.
			UpdateLPageModeControls();
			UpdateLCurrentPageControls();
		}
		private void LPageCount_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the vertical PageCount property
			m_Chart.Axis(StandardAxis.PrimaryY).Ruler.PageCount = LPageCount.Value;
            
			// The axis is updated before the controls are refreshed, and the index range is
			// recomputed because it depends on the page count.
			UpdateLPageModeControls();
			UpdateLCurrentPageControls();
		}
		private void LPageSize_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the vertical PageSize property
			m_Chart.Axis(StandardAxis.PrimaryY).Ruler.PageSize = LPageSize.Value;
            
			// A change in page size changes the derived page count, so the current page index
			// range is recomputed.
			UpdateLPageModeControls();
			UpdateLCurrentPageControls();
		}

		private void LCurPageMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Update the CurrentPageMode property
			m_Chart.Axis(StandardAxis.PrimaryY).Ruler.CurrentPageMode = (RulerCurrentPageMode)LCurPageMode.SelectedIndex;
			// Only the current page controls depend on this choice, so the paging controls are
			// left as they are.
			UpdateLCurrentPageControls();
		}
		private void LCurPageIndex_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the CurrentPageIndex property
			m_Chart.Axis(StandardAxis.PrimaryY).Ruler.CurrentPageIndex = LCurPageIndex.Value;
			// The ruler receives the raw slider value; the maximum set in
			// UpdateLCurrentPageControls keeps it within the computed page range.
			UpdateLCurrentPageControls();
		}
		private void LCurPageValue_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the CurrentPageBeginValue property
			m_Chart.Axis(StandardAxis.PrimaryY).Ruler.CurrentPageBeginValue = LCurPageValue.Value - 100;
			// Removing the 100 offset maps the slider's 0..200 onto begin values -100..100, so a
			// slider value of 130 sets 30.
			UpdateLCurrentPageControls();
		}

		private void BPageMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Update the PagingMode property
			m_Chart.Axis(StandardAxis.PrimaryX).Ruler.PagingMode = (RulerPagingMode)BPageMode.SelectedIndex;

			// The paging controls are updated before the current page controls, whose index range
			// depends on the count or size.
			UpdateBPageModeControls();
			UpdateBCurrentPageControls();
		}
		private void BPageCount_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the horizontal PageCount property
			m_Chart.Axis(StandardAxis.PrimaryX).Ruler.PageCount = BPageCount.Value;
            
			// The horizontal axis is updated first, then the index range is recomputed from the
			// new page count.
			UpdateBPageModeControls();
			UpdateBCurrentPageControls();
		}
		private void BPageSize_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the horizontal PageSize property
			m_Chart.Axis(StandardAxis.PrimaryX).Ruler.PageSize = BPageSize.Value;
            
			// A change in page size changes the derived page count and therefore the range of the
			// current page index.
			UpdateBPageModeControls();
			UpdateBCurrentPageControls();
		}

		private void BCurPageMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Update the CurrentPageMode property
			m_Chart.Axis(StandardAxis.PrimaryX).Ruler.CurrentPageMode = (RulerCurrentPageMode)BCurPageMode.SelectedIndex;
			// Only the bottom current page controls depend on the horizontal current page mode.
			UpdateBCurrentPageControls();
		}
		private void BCurPageIndex_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the CurrentPageIndex property
			m_Chart.Axis(StandardAxis.PrimaryX).Ruler.CurrentPageIndex = BCurPageIndex.Value;
			// The horizontal index is bounded by the maximum that UpdateBCurrentPageControls
			// derives from the count or size.
			UpdateBCurrentPageControls();
		}
		private void BCurPageValue_Scroll(object sender, ScrollBarEventArgs e)
		{
			// Update the CurrentPageBeginValue property
			m_Chart.Axis(StandardAxis.PrimaryX).Ruler.CurrentPageBeginValue = BCurPageValue.Value - 100;
			// Slider 0 sets a horizontal begin value of -100 and slider 200 sets 100.
			UpdateBCurrentPageControls();
		}
        
		#endregion

		#region Private Members

		/// <summary>
		/// The first chart of the control, assigned in Initialize; every handler reads its axes
		/// through it, so Initialize must run before any handler writes to a ruler.
		/// </summary>
		private NChart				m_Chart;
		/// <summary>
		/// The point series holding the ten random points, whose X values make the horizontal axis
		/// numeric.
		/// </summary>
		private NPointSeries		m_Point;

		private Nevron.UI.WinForm.Controls.NGroupBox groupBox1;
		private Nevron.UI.WinForm.Controls.NGroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private Nevron.UI.WinForm.Controls.NComboBox LPageMode;
		private Nevron.UI.WinForm.Controls.NComboBox LCurPageMode;
		private Nevron.UI.WinForm.Controls.NHScrollBar LCurPageIndex;
		private Nevron.UI.WinForm.Controls.NHScrollBar LCurPageValue;
		private System.Windows.Forms.Label LPageCountLabel;
		private System.Windows.Forms.Label LPageSizeLabel;
		private System.Windows.Forms.Label LCurPageIndexLabel;
		private System.Windows.Forms.Label LCurPageValueLabel;
		private Nevron.UI.WinForm.Controls.NHScrollBar LPageSize;
		private Nevron.UI.WinForm.Controls.NHScrollBar LPageCount;
		private System.Windows.Forms.Label BCurPageValueLabel;
		private System.Windows.Forms.Label BCurPageIndexLabel;
		private System.Windows.Forms.Label BPageSizeLabel;
		private System.Windows.Forms.Label BPageCountLabel;
		private Nevron.UI.WinForm.Controls.NHScrollBar BCurPageIndex;
		private Nevron.UI.WinForm.Controls.NHScrollBar BCurPageValue;
		private Nevron.UI.WinForm.Controls.NHScrollBar BPageCount;
		private Nevron.UI.WinForm.Controls.NHScrollBar BPageSize;
		private Nevron.UI.WinForm.Controls.NComboBox BCurPageMode;
		private Nevron.UI.WinForm.Controls.NComboBox BPageMode;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.ComponentModel.Container components;

		#endregion
	}
}
