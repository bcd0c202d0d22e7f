/*
 * Builds a chart example panel that draws four sphere bubbles in an OpenGL 3D chart and lets the
 * user edit the chart's light model through WinForms controls. Initialize sets up the chart and
 * fills the predefined-scheme combo box; picking a scheme loads it into the chart's light model,
 * keeps a reference to that model in m_LightModel and rebuilds the light list from it. Selecting a
 * list entry copies that light's values into the up-down and check controls, and any edit of those
 * controls writes all of them back into the selected light and redraws. The m_bUpdating flag stops
 * these two copy directions from feeding into each other. The add and delete handlers keep the
 * list entries index-aligned with the model's LightSources collection.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Nevron.UI.WinForm.Controls;
using Nevron.Chart.WinForm;
using Nevron.GraphicsCore;
using Nevron.Chart;

namespace Nevron.Examples.Chart.WinForm
{
#region NLightsGeneralUC
/// <summary>
/// Example panel shown beside the chart control; the base class supplies m_ChartControl, which
/// every handler here reads and redraws.
/// </summary>
public class NLightsGeneralUC: NExampleBaseUC
{
	#region Construction
	/// <summary>
	/// Hooks Load before building the controls, then runs InitializeComponent. The chart itself is
	/// not touched here; that waits for Initialize.
	/// </summary>
	public NLightsGeneralUC()
	{
		// The Load handler has an empty body, so this subscription has no visible effect.
		this.Load += new System.EventHandler(this.NLightsGeneralUC_Load);

		// This call is required by the Windows.Forms Designer.
		components = null;

		// Initialize the form
		InitializeComponent();

		// Perform other initialization
		m_bUpdating = false;
	}
	#endregion

	#region Overrides
	/// <summary>
	/// Standard designer disposal pattern.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// The designer container is disposed only on an explicit Dispose call, not during
		// finalization.
		if( disposing )
		{
			if(components != null)
				components.Dispose();
		}
		// Runs whether or not disposing is true, so the base class can release its own resources
		// in both cases.
		base.Dispose( disposing );
	}

	/// <summary>
	/// Overridden with an empty body, so this example adds nothing to the toolbar configuration it
	/// is given.
	/// </summary>
	internal override void GetToolbarConfig (NToolbarConfig tbc)
	{
	}

	#endregion

	#region InitializeComponent
	/// <summary>
	/// Creates and lays out the controls. Most assignments go through the wrapper properties
	/// declared further down, so each setter attaches its event handler at the moment the control
	/// is created. Layout is suspended and each up-down sits inside BeginInit/EndInit until
	/// everything is set. By the System.Decimal bit-array constructor, the position and direction
	/// up-downs run from -500 to 500 with two decimals. The four settings up-downs other than the
	/// cutoff step by 0.1, and the cutoff angle up-down also steps by 0.1 and is capped at 180.
	/// </summary>
	private void InitializeComponent()
	{
		this.EnableLightingCheckBox = new Nevron.UI.WinForm.Controls.NCheckBox();
		this.groupBox1 = new Nevron.UI.WinForm.Controls.NGroupBox();
		this.EnableLocalviewpointLightingCheckBox = new Nevron.UI.WinForm.Controls.NCheckBox();
		this.GlobalAmbientLightButton = new Nevron.UI.WinForm.Controls.NButton();
		this.LightsListBox = new Nevron.UI.WinForm.Controls.NListBox();
		this.LightPropertiesTabControl = new Nevron.UI.WinForm.Controls.NTabControl();
		this.ColorTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
		this.SpecularColorButton = new Nevron.UI.WinForm.Controls.NButton();
		this.DiffuseColorButton = new Nevron.UI.WinForm.Controls.NButton();
		this.AmbientColorButton = new Nevron.UI.WinForm.Controls.NButton();
		this.PositionTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
		this.DirectionalCheck = new Nevron.UI.WinForm.Controls.NCheckBox();
		this.ZPosUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.YPosUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.XPosUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.label3 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.DirectionTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
		this.ZDirectionUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.YDirectionUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.XDirectionUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.label4 = new System.Windows.Forms.Label();
		this.label5 = new System.Windows.Forms.Label();
		this.label6 = new System.Windows.Forms.Label();
		this.SettingsTabPage = new Nevron.UI.WinForm.Controls.NTabPage();
		this.SpotExponentUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.LinearAttenuationUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.QuadraticAttenuationUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.ConstantAttenuationUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.SpotCutoffAngleUpDown = new Nevron.UI.WinForm.Controls.NNumericUpDown();
		this.label11 = new System.Windows.Forms.Label();
		this.label10 = new System.Windows.Forms.Label();
		this.label9 = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		this.label7 = new System.Windows.Forms.Label();
		this.label12 = new System.Windows.Forms.Label();
		this.PredefinedLightModelComboBox = new Nevron.UI.WinForm.Controls.NComboBox();
		this.AddLightButton = new Nevron.UI.WinForm.Controls.NButton();
		this.DeleteLightButton = new Nevron.UI.WinForm.Controls.NButton();
		this.groupBox1.SuspendLayout();
		this.LightPropertiesTabControl.SuspendLayout();
		this.ColorTabPage.SuspendLayout();
		this.PositionTabPage.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ZPosUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.YPosUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.XPosUpDown)).BeginInit();
		this.DirectionTabPage.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.ZDirectionUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.YDirectionUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.XDirectionUpDown)).BeginInit();
		this.SettingsTabPage.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.SpotExponentUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.LinearAttenuationUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.QuadraticAttenuationUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ConstantAttenuationUpDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.SpotCutoffAngleUpDown)).BeginInit();
		this.SuspendLayout();
		// 
		// EnableLightingCheckBox
		// 
		this.EnableLightingCheckBox.Location = new System.Drawing.Point(10, 24);
		this.EnableLightingCheckBox.Name = "EnableLightingCheckBox";
		this.EnableLightingCheckBox.Size = new System.Drawing.Size(175, 24);
		this.EnableLightingCheckBox.TabIndex = 0;
		this.EnableLightingCheckBox.Text = "Enable lighting";
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.EnableLocalviewpointLightingCheckBox);
		this.groupBox1.Controls.Add(this.GlobalAmbientLightButton);
		this.groupBox1.Controls.Add(this.EnableLightingCheckBox);
		this.groupBox1.ImageIndex = 0;
		this.groupBox1.Location = new System.Drawing.Point(7, 61);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(199, 111);
		this.groupBox1.TabIndex = 2;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Light model settings";
		// 
		// EnableLocalviewpointLightingCheckBox
		// 
		this.EnableLocalviewpointLightingCheckBox.Location = new System.Drawing.Point(10, 50);
		this.EnableLocalviewpointLightingCheckBox.Name = "EnableLocalviewpointLightingCheckBox";
		this.EnableLocalviewpointLightingCheckBox.Size = new System.Drawing.Size(175, 24);
		this.EnableLocalviewpointLightingCheckBox.TabIndex = 1;
		this.EnableLocalviewpointLightingCheckBox.Text = "Enable local viewpoint lighting";
		// 
		// GlobalAmbientLightButton
		// 
		this.GlobalAmbientLightButton.Location = new System.Drawing.Point(9, 79);
		this.GlobalAmbientLightButton.Name = "GlobalAmbientLightButton";
		this.GlobalAmbientLightButton.Size = new System.Drawing.Size(180, 23);
		this.GlobalAmbientLightButton.TabIndex = 2;
		this.GlobalAmbientLightButton.Text = "Global ambient light";
		// 
		// LightsListBox
		// 
		this.LightsListBox.ColumnOnLeft = false;
		this.LightsListBox.Location = new System.Drawing.Point(7, 183);
		this.LightsListBox.Name = "LightsListBox";
		this.LightsListBox.Size = new System.Drawing.Size(199, 106);
		this.LightsListBox.TabIndex = 3;
		// 
		// LightPropertiesTabControl
		// 
		this.LightPropertiesTabControl.Controls.Add(this.ColorTabPage);
		this.LightPropertiesTabControl.Controls.Add(this.PositionTabPage);
		this.LightPropertiesTabControl.Controls.Add(this.DirectionTabPage);
		this.LightPropertiesTabControl.Controls.Add(this.SettingsTabPage);
		this.LightPropertiesTabControl.Location = new System.Drawing.Point(7, 337);
		this.LightPropertiesTabControl.Name = "LightPropertiesTabControl";
		this.LightPropertiesTabControl.SelectedIndex = 0;
		this.LightPropertiesTabControl.Size = new System.Drawing.Size(199, 155);
		this.LightPropertiesTabControl.TabIndex = 6;
		// 
		// ColorTabPage
		// 
		this.ColorTabPage.Controls.Add(this.SpecularColorButton);
		this.ColorTabPage.Controls.Add(this.DiffuseColorButton);
		this.ColorTabPage.Controls.Add(this.AmbientColorButton);
		this.ColorTabPage.Location = new System.Drawing.Point(4, 22);
		this.ColorTabPage.Name = "ColorTabPage";
		this.ColorTabPage.Size = new System.Drawing.Size(191, 129);
		this.ColorTabPage.TabIndex = 0;
		this.ColorTabPage.Text = "Color";
		// 
		// SpecularColorButton
		// 
		this.SpecularColorButton.Location = new System.Drawing.Point(16, 80);
		this.SpecularColorButton.Name = "SpecularColorButton";
		this.SpecularColorButton.Size = new System.Drawing.Size(104, 23);
		this.SpecularColorButton.TabIndex = 2;
		this.SpecularColorButton.Text = "Specular color";
		// 
		// DiffuseColorButton
		// 
		this.DiffuseColorButton.Location = new System.Drawing.Point(16, 48);
		this.DiffuseColorButton.Name = "DiffuseColorButton";
		this.DiffuseColorButton.Size = new System.Drawing.Size(104, 23);
		this.DiffuseColorButton.TabIndex = 1;
		this.DiffuseColorButton.Text = "Diffuse color";
		// 
		// AmbientColorButton
		// 
		this.AmbientColorButton.Location = new System.Drawing.Point(16, 16);
		this.AmbientColorButton.Name = "AmbientColorButton";
		this.AmbientColorButton.Size = new System.Drawing.Size(104, 23);
		this.AmbientColorButton.TabIndex = 0;
		this.AmbientColorButton.Text = "Ambient color";
		// 
		// PositionTabPage
		// 
		this.PositionTabPage.Controls.Add(this.DirectionalCheck);
		this.PositionTabPage.Controls.Add(this.ZPosUpDown);
		this.PositionTabPage.Controls.Add(this.YPosUpDown);
		this.PositionTabPage.Controls.Add(this.XPosUpDown);
		this.PositionTabPage.Controls.Add(this.label3);
		this.PositionTabPage.Controls.Add(this.label2);
		this.PositionTabPage.Controls.Add(this.label1);
		this.PositionTabPage.Location = new System.Drawing.Point(4, 22);
		this.PositionTabPage.Name = "PositionTabPage";
		this.PositionTabPage.Size = new System.Drawing.Size(191, 129);
		this.PositionTabPage.TabIndex = 1;
		this.PositionTabPage.Text = "Position";
		// 
		// DirectionalCheck
		// 
		this.DirectionalCheck.Location = new System.Drawing.Point(16, 108);
		this.DirectionalCheck.Name = "DirectionalCheck";
		this.DirectionalCheck.Size = new System.Drawing.Size(157, 16);
		this.DirectionalCheck.TabIndex = 6;
		this.DirectionalCheck.Text = "Directional Source";
		// 
		// ZPosUpDown
		// 
		this.ZPosUpDown.DecimalPlaces = 2;
		this.ZPosUpDown.Location = new System.Drawing.Point(64, 80);
		this.ZPosUpDown.Maximum = new decimal(new int[] {
															500,
															0,
															0,
															0});
		this.ZPosUpDown.Minimum = new decimal(new int[] {
															500,
															0,
															0,
															-2147483648});
		this.ZPosUpDown.Name = "ZPosUpDown";
		this.ZPosUpDown.Size = new System.Drawing.Size(64, 20);
		this.ZPosUpDown.TabIndex = 5;
		// 
		// YPosUpDown
		// 
		this.YPosUpDown.DecimalPlaces = 2;
		this.YPosUpDown.Location = new System.Drawing.Point(64, 48);
		this.YPosUpDown.Maximum = new decimal(new int[] {
															500,
															0,
															0,
															0});
		this.YPosUpDown.Minimum = new decimal(new int[] {
															500,
															0,
															0,
															-2147483648});
		this.YPosUpDown.Name = "YPosUpDown";
		this.YPosUpDown.Size = new System.Drawing.Size(64, 20);
		this.YPosUpDown.TabIndex = 4;
		// 
		// XPosUpDown
		// 
		this.XPosUpDown.DecimalPlaces = 2;
		this.XPosUpDown.Location = new System.Drawing.Point(64, 16);
		this.XPosUpDown.Maximum = new decimal(new int[] {
															500,
															0,
															0,
															0});
		this.XPosUpDown.Minimum = new decimal(new int[] {
															500,
															0,
															0,
															-2147483648});
		this.XPosUpDown.Name = "XPosUpDown";
		this.XPosUpDown.Size = new System.Drawing.Size(64, 20);
		this.XPosUpDown.TabIndex = 3;
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(16, 83);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(24, 20);
		this.label3.TabIndex = 2;
		this.label3.Text = "Z:";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(16, 51);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(24, 20);
		this.label2.TabIndex = 1;
		this.label2.Text = "Y:";
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(16, 20);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(16, 20);
		this.label1.TabIndex = 0;
		this.label1.Text = "X:";
		// 
		// DirectionTabPage
		// 
		this.DirectionTabPage.Controls.Add(this.ZDirectionUpDown);
		this.DirectionTabPage.Controls.Add(this.YDirectionUpDown);
		this.DirectionTabPage.Controls.Add(this.XDirectionUpDown);
		this.DirectionTabPage.Controls.Add(this.label4);
		this.DirectionTabPage.Controls.Add(this.label5);
		this.DirectionTabPage.Controls.Add(this.label6);
		this.DirectionTabPage.Location = new System.Drawing.Point(4, 22);
		this.DirectionTabPage.Name = "DirectionTabPage";
		this.DirectionTabPage.Size = new System.Drawing.Size(191, 129);
		this.DirectionTabPage.TabIndex = 2;
		this.DirectionTabPage.Text = "Direction";
		// 
		// ZDirectionUpDown
		// 
		this.ZDirectionUpDown.DecimalPlaces = 2;
		this.ZDirectionUpDown.Location = new System.Drawing.Point(64, 80);
		this.ZDirectionUpDown.Maximum = new decimal(new int[] {
																  500,
																  0,
																  0,
																  0});
		this.ZDirectionUpDown.Minimum = new decimal(new int[] {
																  500,
																  0,
																  0,
																  -2147483648});
		this.ZDirectionUpDown.Name = "ZDirectionUpDown";
		this.ZDirectionUpDown.Size = new System.Drawing.Size(64, 20);
		this.ZDirectionUpDown.TabIndex = 11;
		// 
		// YDirectionUpDown
		// 
		this.YDirectionUpDown.DecimalPlaces = 2;
		this.YDirectionUpDown.Location = new System.Drawing.Point(64, 48);
		this.YDirectionUpDown.Maximum = new decimal(new int[] {
																  500,
																  0,
																  0,
																  0});
		this.YDirectionUpDown.Minimum = new decimal(new int[] {
																  500,
																  0,
																  0,
																  -2147483648});
		this.YDirectionUpDown.Name = "YDirectionUpDown";
		this.YDirectionUpDown.Size = new System.Drawing.Size(64, 20);
		this.YDirectionUpDown.TabIndex = 10;
		// 
		// XDirectionUpDown
		// 
		this.XDirectionUpDown.DecimalPlaces = 2;
		this.XDirectionUpDown.Location = new System.Drawing.Point(64, 16);
		this.XDirectionUpDown.Maximum = new decimal(new int[] {
																  500,
																  0,
																  0,
																  0});
		this.XDirectionUpDown.Minimum = new decimal(new int[] {
																  500,
																  0,
																  0,
																  -2147483648});
		this.XDirectionUpDown.Name = "XDirectionUpDown";
		this.XDirectionUpDown.Size = new System.Drawing.Size(64, 20);
		this.XDirectionUpDown.TabIndex = 9;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(16, 85);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(24, 20);
		this.label4.TabIndex = 8;
		this.label4.Text = "Z:";
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(16, 52);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(24, 20);
		this.label5.TabIndex = 7;
		this.label5.Text = "Y:";
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(16, 19);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(16, 20);
		this.label6.TabIndex = 6;
		this.label6.Text = "X:";
		// 
		// SettingsTabPage
		// 
		this.SettingsTabPage.Controls.Add(this.SpotExponentUpDown);
		this.SettingsTabPage.Controls.Add(this.LinearAttenuationUpDown);
		this.SettingsTabPage.Controls.Add(this.QuadraticAttenuationUpDown);
		this.SettingsTabPage.Controls.Add(this.ConstantAttenuationUpDown);
		this.SettingsTabPage.Controls.Add(this.SpotCutoffAngleUpDown);
		this.SettingsTabPage.Controls.Add(this.label11);
		this.SettingsTabPage.Controls.Add(this.label10);
		this.SettingsTabPage.Controls.Add(this.label9);
		this.SettingsTabPage.Controls.Add(this.label8);
		this.SettingsTabPage.Controls.Add(this.label7);
		this.SettingsTabPage.Location = new System.Drawing.Point(4, 22);
		this.SettingsTabPage.Name = "SettingsTabPage";
		this.SettingsTabPage.Size = new System.Drawing.Size(191, 129);
		this.SettingsTabPage.TabIndex = 3;
		this.SettingsTabPage.Text = "Settings";
		// 
		// SpotExponentUpDown
		// 
		this.SpotExponentUpDown.DecimalPlaces = 2;
		this.SpotExponentUpDown.Increment = new decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  65536});
		this.SpotExponentUpDown.Location = new System.Drawing.Point(123, 102);
		this.SpotExponentUpDown.Name = "SpotExponentUpDown";
		this.SpotExponentUpDown.Size = new System.Drawing.Size(56, 20);
		this.SpotExponentUpDown.TabIndex = 9;
		// 
		// LinearAttenuationUpDown
		// 
		this.LinearAttenuationUpDown.DecimalPlaces = 2;
		this.LinearAttenuationUpDown.Increment = new decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   65536});
		this.LinearAttenuationUpDown.Location = new System.Drawing.Point(123, 56);
		this.LinearAttenuationUpDown.Name = "LinearAttenuationUpDown";
		this.LinearAttenuationUpDown.Size = new System.Drawing.Size(56, 20);
		this.LinearAttenuationUpDown.TabIndex = 7;
		// 
		// QuadraticAttenuationUpDown
		// 
		this.QuadraticAttenuationUpDown.DecimalPlaces = 2;
		this.QuadraticAttenuationUpDown.Increment = new decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  65536});
		this.QuadraticAttenuationUpDown.Location = new System.Drawing.Point(123, 79);
		this.QuadraticAttenuationUpDown.Name = "QuadraticAttenuationUpDown";
		this.QuadraticAttenuationUpDown.Size = new System.Drawing.Size(56, 20);
		this.QuadraticAttenuationUpDown.TabIndex = 8;
		// 
		// ConstantAttenuationUpDown
		// 
		this.ConstantAttenuationUpDown.DecimalPlaces = 2;
		this.ConstantAttenuationUpDown.Increment = new decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 65536});
		this.ConstantAttenuationUpDown.Location = new System.Drawing.Point(123, 33);
		this.ConstantAttenuationUpDown.Name = "ConstantAttenuationUpDown";
		this.ConstantAttenuationUpDown.Size = new System.Drawing.Size(56, 20);
		this.ConstantAttenuationUpDown.TabIndex = 6;
		// 
		// SpotCutoffAngleUpDown
		// 
		this.SpotCutoffAngleUpDown.DecimalPlaces = 2;
		this.SpotCutoffAngleUpDown.Increment = new decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 65536});
		this.SpotCutoffAngleUpDown.Location = new System.Drawing.Point(123, 10);
		this.SpotCutoffAngleUpDown.Maximum = new decimal(new int[] {
																	   180,
																	   0,
																	   0,
																	   0});
		this.SpotCutoffAngleUpDown.Name = "SpotCutoffAngleUpDown";
		this.SpotCutoffAngleUpDown.Size = new System.Drawing.Size(56, 20);
		this.SpotCutoffAngleUpDown.TabIndex = 5;
		// 
		// label11
		// 
		this.label11.Location = new System.Drawing.Point(4, 106);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(116, 15);
		this.label11.TabIndex = 4;
		this.label11.Text = "Spot exponent:";
		// 
		// label10
		// 
		this.label10.Location = new System.Drawing.Point(4, 83);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(116, 15);
		this.label10.TabIndex = 3;
		this.label10.Text = "Quadratic attenuation:";
		// 
		// label9
		// 
		this.label9.Location = new System.Drawing.Point(4, 60);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(116, 15);
		this.label9.TabIndex = 2;
		this.label9.Text = "Linear attenuation:";
		// 
		// label8
		// 
		this.label8.Location = new System.Drawing.Point(4, 37);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(116, 15);
		this.label8.TabIndex = 1;
		this.label8.Text = "Constant attenuation:";
		// 
		// label7
		// 
		this.label7.Location = new System.Drawing.Point(4, 14);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(116, 15);
		this.label7.TabIndex = 0;
		this.label7.Text = "Spot cutoff angle:";
		// 
		// label12
		// 
		this.label12.Location = new System.Drawing.Point(7, 10);
		this.label12.Name = "label12";
		this.label12.Size = new System.Drawing.Size(199, 16);
		this.label12.TabIndex = 0;
		this.label12.Text = "Load predefined lighting scheme:";
		// 
		// PredefinedLightModelComboBox
		// 
		this.PredefinedLightModelComboBox.Location = new System.Drawing.Point(7, 30);
		this.PredefinedLightModelComboBox.Name = "PredefinedLightModelComboBox";
		this.PredefinedLightModelComboBox.Size = new System.Drawing.Size(199, 21);
		this.PredefinedLightModelComboBox.TabIndex = 1;
		// 
		// AddLightButton
		// 
		this.AddLightButton.Location = new System.Drawing.Point(7, 298);
		this.AddLightButton.Name = "AddLightButton";
		this.AddLightButton.Size = new System.Drawing.Size(99, 23);
		this.AddLightButton.TabIndex = 4;
		this.AddLightButton.Text = "Add";
		// 
		// DeleteLightButton
		// 
		this.DeleteLightButton.Location = new System.Drawing.Point(112, 298);
		this.DeleteLightButton.Name = "DeleteLightButton";
		this.DeleteLightButton.Size = new System.Drawing.Size(94, 23);
		this.DeleteLightButton.TabIndex = 5;
		this.DeleteLightButton.Text = "Delete";
		// 
		// NLightsGeneralUC
		// 
		this.Controls.Add(this.LightsListBox);
		this.Controls.Add(this.DeleteLightButton);
		this.Controls.Add(this.AddLightButton);
		this.Controls.Add(this.PredefinedLightModelComboBox);
		this.Controls.Add(this.label12);
		this.Controls.Add(this.LightPropertiesTabControl);
		this.Controls.Add(this.groupBox1);
		this.Name = "NLightsGeneralUC";
		this.Size = new System.Drawing.Size(213, 501);
		this.groupBox1.ResumeLayout(false);
		this.LightPropertiesTabControl.ResumeLayout(false);
		this.ColorTabPage.ResumeLayout(false);
		this.PositionTabPage.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.ZPosUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.YPosUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.XPosUpDown)).EndInit();
		this.DirectionTabPage.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.ZDirectionUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.YDirectionUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.XDirectionUpDown)).EndInit();
		this.SettingsTabPage.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.SpotExponentUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.LinearAttenuationUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.QuadraticAttenuationUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ConstantAttenuationUpDown)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.SpotCutoffAngleUpDown)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	#region Initialization

	// Initialize the example
	public override void Initialize()
	{
		// Must run before any chart setting below, since the base initialization supplies the
		// chart control that the rest of this method uses.
		base.Initialize();

		// Make sure the 3D device is used
		m_ChartControl.Settings.RenderDevice = RenderDevice.OpenGL;

		// set back-color
		m_ChartControl.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, Color.LightSteelBlue, Color.White);

		// set initial tools
		m_ChartControl.Controller.Tools.Add(new NTrackballTool());

		// Only these two locals are used; the chart and series are configured through them below.
		NChart chart;
		NBubbleSeries series;

		// attach header
		NLabel header = m_ChartControl.Labels.AddHeader("Lighting in 3D");
		// Header text gets a solid shadow, an Impact 22 font and a white-to-light-blue horizontal
		// gradient.
		header.TextStyle.ShadowStyle.Type = ShadowType.Solid;
		header.TextStyle.FontStyle = new NFontStyle("Impact", 22);
		header.TextStyle.FillStyle = new NGradientFillStyle (GradientStyle.Horizontal, GradientVariant.Variant1, Color.White, Color.LightBlue);
		header.ContentAlignment = ContentAlignment.BottomRight;
		// The header is offset by 2% of the parent's size on both axes, and its content is aligned
		// bottom-right relative to that point.
		header.Location = new NPointL(new NLength(2,NRelativeUnit.ParentPercentage),new NLength(2,NRelativeUnit.ParentPercentage));

		// The first chart is the one whose LightModel the combo-box handler later reads, so all
		// lighting edits apply to this chart.
		chart = m_ChartControl.Charts[0];

		// set ortho 3D projection
		chart.Projection.SetPredefinedProjection(PredefinedProjection.OrthogonalElevated);

		// hide the depth axis
		chart.Axis(StandardAxis.Depth).Visible = false;

		// add bubble series
		series = (NBubbleSeries)chart.Series.Add(SeriesType.Bubble);

		// add some data
		series.AddDataPoint(new NBubbleDataPoint (10, 10, "1", new NColorFillStyle(Color.BurlyWood)));
		// Each point gets its own label and solid colour; the legend below lists these points
		// individually.
		series.AddDataPoint(new NBubbleDataPoint (15, 20, "2", new NColorFillStyle(Color.DarkGoldenrod)));
		series.AddDataPoint(new NBubbleDataPoint (12, 25, "3", new NColorFillStyle(Color.DarkMagenta)));
		series.AddDataPoint(new NBubbleDataPoint (8, 15, "4", new NColorFillStyle(Color.DarkOrchid)));

		// the sizes of the bubbles
		series.MinSize = 10;
		// Keeps the bubbles at nearly the same size (10 to 14), so differences in shading come
		// from lighting rather than from scale.
		series.MaxSize = 14;

		// hide the labels
		series.DataLabelStyle.Visible = false;

		// show the data points in the legend
		series.Legend.Mode = SeriesLegendMode.DataPoints;

		// set shape
		series.BubbleShape = PointShape.Sphere;

		// inflate margins
		series.InflateMargins = true;

		// The item order must match the PredefinedLightModel enumeration, because the selection
		// handler casts the selected index straight to that type. For example, index 0 casts to
		// the value that "None" names.
		PredefinedLightModelComboBox.Items.Add("None");
		PredefinedLightModelComboBox.Items.Add("SoftTopLeft");
		PredefinedLightModelComboBox.Items.Add("SoftFrontal");
		PredefinedLightModelComboBox.Items.Add("SoftTopRight");
		PredefinedLightModelComboBox.Items.Add("ShinyTopLeft");
		PredefinedLightModelComboBox.Items.Add("ShinyFrontal");
		PredefinedLightModelComboBox.Items.Add("ShinyTopRight");
		PredefinedLightModelComboBox.Items.Add("MetallicLustre");
		PredefinedLightModelComboBox.Items.Add("NorthernLights");
		// Selecting index 8 picks the ninth item, "NorthernLights", and fires
		// PredefinedLightModelComboBox_SelectedIndexChanged. That call is what first assigns
		// m_LightModel and fills the light list, so it has to come after the items are added and
		// the chart is set up.
		PredefinedLightModelComboBox.SelectedIndex = 8;
	}

	#endregion

	// Default light model stuff
	NLightModel m_LightModel;

	/// <summary>
	/// Reentrancy guard shared by UpdateCurrentLightControls and UpdateCurrentLightFromControls.
	/// While one of them runs, the flag is true and any nested call to either returns at once. For
	/// example, setting XPosUpDown.Value raises ValueChanged, which would otherwise write
	/// half-updated control values back into the light.
	/// </summary>
	private bool m_bUpdating;

	/// <summary>
	/// Plain field; no events of this group box are handled.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NGroupBox groupBox1;
	/// <summary>
	/// Backing fields for the controls whose events this panel handles. Code reaches them only
	/// through the matching properties below, whose setters move the event subscription whenever
	/// the control is replaced.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NButton _AmbientColorButton;
	private Nevron.UI.WinForm.Controls.NButton _DiffuseColorButton;
	private Nevron.UI.WinForm.Controls.NButton _SpecularColorButton;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _XPosUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _YPosUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _ZPosUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _XDirectionUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _YDirectionUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _ZDirectionUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _SpotExponentUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _QuadraticAttenuationUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _LinearAttenuationUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _ConstantAttenuationUpDown;
	private Nevron.UI.WinForm.Controls.NNumericUpDown _SpotCutoffAngleUpDown;
	private Nevron.UI.WinForm.Controls.NCheckBox _EnableLightingCheckBox;
	private Nevron.UI.WinForm.Controls.NCheckBox _DirectionalCheck;
	private Nevron.UI.WinForm.Controls.NCheckBox _EnableLocalviewpointLightingCheckBox;
	private Nevron.UI.WinForm.Controls.NComboBox _PredefinedLightModelComboBox;
	private Nevron.UI.WinForm.Controls.NListBox _LightsListBox;
	private Nevron.UI.WinForm.Controls.NButton _GlobalAmbientLightButton;
	private Nevron.UI.WinForm.Controls.NButton _AddLightButton;
	private Nevron.UI.WinForm.Controls.NButton _DeleteLightButton;

	/// <summary>
	/// Wrapper that keeps the Click subscription attached to whichever button is stored. The setter
	/// unhooks the old control before storing the new one, so a replaced control keeps no handler
	/// and no control is subscribed twice. Assigning null leaves nothing hooked. The Synchronized
	/// attribute makes the setter lock on this instance while it runs. The properties that follow
	/// use the same pattern for ValueChanged, CheckedChanged or SelectedIndexChanged.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NButton AmbientColorButton
	{
		get
		{
			return this._AmbientColorButton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._AmbientColorButton != null)
			{
				this._AmbientColorButton.Click -= new System.EventHandler(this.AmbientColorButton_Click);
			}
			this._AmbientColorButton = value;
			if (this._AmbientColorButton != null)
			{
				this._AmbientColorButton.Click += new System.EventHandler(this.AmbientColorButton_Click);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NButton DiffuseColorButton
	{
		get
		{
			return this._DiffuseColorButton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._DiffuseColorButton != null)
			{
				this._DiffuseColorButton.Click -= new System.EventHandler(this.DiffuseColorButton_Click);
			}
			this._DiffuseColorButton = value;
			if (this._DiffuseColorButton != null)
			{
				this._DiffuseColorButton.Click += new System.EventHandler(this.DiffuseColorButton_Click);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NButton SpecularColorButton
	{
		get
		{
			return this._SpecularColorButton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._SpecularColorButton != null)
			{
				this._SpecularColorButton.Click -= new System.EventHandler(this.SpecularColorButton_Click);
			}
			this._SpecularColorButton = value;
			if (this._SpecularColorButton != null)
			{
				this._SpecularColorButton.Click += new System.EventHandler(this.SpecularColorButton_Click);
			}
		}
	}

	/// <summary>
	/// The nine up-down properties from here to SpotCutoffAngleUpDown each route ValueChanged to a
	/// handler that calls UpdateCurrentLightFromControls.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NNumericUpDown XPosUpDown
	{
		get
		{
			return this._XPosUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._XPosUpDown != null)
			{
				this._XPosUpDown.ValueChanged -= new System.EventHandler(this.XPosUpDown_ValueChanged);
			}
			this._XPosUpDown = value;
			if (this._XPosUpDown != null)
			{
				this._XPosUpDown.ValueChanged += new System.EventHandler(this.XPosUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown YPosUpDown
	{
		get
		{
			return this._YPosUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._YPosUpDown != null)
			{
				this._YPosUpDown.ValueChanged -= new System.EventHandler(this.YPosUpDown_ValueChanged);
			}
			this._YPosUpDown = value;
			if (this._YPosUpDown != null)
			{
				this._YPosUpDown.ValueChanged += new System.EventHandler(this.YPosUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown ZPosUpDown
	{
		get
		{
			return this._ZPosUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._ZPosUpDown != null)
			{
				this._ZPosUpDown.ValueChanged -= new System.EventHandler(this.ZPosUpDown_ValueChanged);
			}
			this._ZPosUpDown = value;
			if (this._ZPosUpDown != null)
			{
				this._ZPosUpDown.ValueChanged += new System.EventHandler(this.ZPosUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown XDirectionUpDown
	{
		get
		{
			return this._XDirectionUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._XDirectionUpDown != null)
			{
				this._XDirectionUpDown.ValueChanged -= new System.EventHandler(this.XDirectionUpDown_ValueChanged);
			}
			this._XDirectionUpDown = value;
			if (this._XDirectionUpDown != null)
			{
				this._XDirectionUpDown.ValueChanged += new System.EventHandler(this.XDirectionUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown YDirectionUpDown
	{
		get
		{
			return this._YDirectionUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._YDirectionUpDown != null)
			{
				this._YDirectionUpDown.ValueChanged -= new System.EventHandler(this.YDirectionUpDown_ValueChanged);
			}
			this._YDirectionUpDown = value;
			if (this._YDirectionUpDown != null)
			{
				this._YDirectionUpDown.ValueChanged += new System.EventHandler(this.YDirectionUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown ZDirectionUpDown
	{
		get
		{
			return this._ZDirectionUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._ZDirectionUpDown != null)
			{
				this._ZDirectionUpDown.ValueChanged -= new System.EventHandler(this.ZDirectionUpDown_ValueChanged);
			}
			this._ZDirectionUpDown = value;
			if (this._ZDirectionUpDown != null)
			{
				this._ZDirectionUpDown.ValueChanged += new System.EventHandler(this.ZDirectionUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown SpotExponentUpDown
	{
		get
		{
			return this._SpotExponentUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._SpotExponentUpDown != null)
			{
				this._SpotExponentUpDown.ValueChanged -= new System.EventHandler(this.SpotExponentUpDown_ValueChanged);
			}
			this._SpotExponentUpDown = value;
			if (this._SpotExponentUpDown != null)
			{
				this._SpotExponentUpDown.ValueChanged += new System.EventHandler(this.SpotExponentUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown QuadraticAttenuationUpDown
	{
		get
		{
			return this._QuadraticAttenuationUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._QuadraticAttenuationUpDown != null)
			{
				this._QuadraticAttenuationUpDown.ValueChanged -= new System.EventHandler(this.QuadraticAttenuationUpDown_ValueChanged);
			}
			this._QuadraticAttenuationUpDown = value;
			if (this._QuadraticAttenuationUpDown != null)
			{
				this._QuadraticAttenuationUpDown.ValueChanged += new System.EventHandler(this.QuadraticAttenuationUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown LinearAttenuationUpDown
	{
		get
		{
			return this._LinearAttenuationUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._LinearAttenuationUpDown != null)
			{
				this._LinearAttenuationUpDown.ValueChanged -= new System.EventHandler(this.LinearAttenuationUpDown_ValueChanged);
			}
			this._LinearAttenuationUpDown = value;
			if (this._LinearAttenuationUpDown != null)
			{
				this._LinearAttenuationUpDown.ValueChanged += new System.EventHandler(this.LinearAttenuationUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown ConstantAttenuationUpDown
	{
		get
		{
			return this._ConstantAttenuationUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._ConstantAttenuationUpDown != null)
			{
				this._ConstantAttenuationUpDown.ValueChanged -= new System.EventHandler(this.ConstantAttenuationUpDown_ValueChanged);
			}
			this._ConstantAttenuationUpDown = value;
			if (this._ConstantAttenuationUpDown != null)
			{
				this._ConstantAttenuationUpDown.ValueChanged += new System.EventHandler(this.ConstantAttenuationUpDown_ValueChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NNumericUpDown SpotCutoffAngleUpDown
	{
		get
		{
			return this._SpotCutoffAngleUpDown;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._SpotCutoffAngleUpDown != null)
			{
				this._SpotCutoffAngleUpDown.ValueChanged -= new System.EventHandler(this.SpotCutoffAngleUpDown_ValueChanged);
			}
			this._SpotCutoffAngleUpDown = value;
			if (this._SpotCutoffAngleUpDown != null)
			{
				this._SpotCutoffAngleUpDown.ValueChanged += new System.EventHandler(this.SpotCutoffAngleUpDown_ValueChanged);
			}
		}
	}

	/// <summary>
	/// Checkbox wrappers route CheckedChanged. The two light-model checkboxes write straight to
	/// m_LightModel, and the directional one goes through UpdateCurrentLightFromControls.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NCheckBox EnableLightingCheckBox
	{
		get
		{
			return this._EnableLightingCheckBox;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._EnableLightingCheckBox != null)
			{
				this._EnableLightingCheckBox.CheckedChanged -= new System.EventHandler(this.EnableLightingCheckBox_CheckedChanged);
			}
			this._EnableLightingCheckBox = value;
			if (this._EnableLightingCheckBox != null)
			{
				this._EnableLightingCheckBox.CheckedChanged += new System.EventHandler(this.EnableLightingCheckBox_CheckedChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NCheckBox DirectionalCheck
	{
		get
		{
			return this._DirectionalCheck;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._DirectionalCheck != null)
			{
				this._DirectionalCheck.CheckedChanged -= new System.EventHandler(this.DirectionalCheck_CheckedChanged);
			}
			this._DirectionalCheck = value;
			if (this._DirectionalCheck != null)
			{
				this._DirectionalCheck.CheckedChanged += new System.EventHandler(this.DirectionalCheck_CheckedChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NCheckBox EnableLocalviewpointLightingCheckBox
	{
		get
		{
			return this._EnableLocalviewpointLightingCheckBox;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._EnableLocalviewpointLightingCheckBox != null)
			{
				this._EnableLocalviewpointLightingCheckBox.CheckedChanged -= new System.EventHandler(this.EnableLocalviewpointLightingCheckBox_CheckedChanged);
			}
			this._EnableLocalviewpointLightingCheckBox = value;
			if (this._EnableLocalviewpointLightingCheckBox != null)
			{
				this._EnableLocalviewpointLightingCheckBox.CheckedChanged += new System.EventHandler(this.EnableLocalviewpointLightingCheckBox_CheckedChanged);
			}
		}
	}

	/// <summary>
	/// Wraps the scheme selector, whose SelectedIndexChanged handler is the only place m_LightModel
	/// is assigned.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NComboBox PredefinedLightModelComboBox
	{
		get
		{
			return this._PredefinedLightModelComboBox;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._PredefinedLightModelComboBox != null)
			{
				this._PredefinedLightModelComboBox.SelectedIndexChanged -= new System.EventHandler(this.PredefinedLightModelComboBox_SelectedIndexChanged);
			}
			this._PredefinedLightModelComboBox = value;
			if (this._PredefinedLightModelComboBox != null)
			{
				this._PredefinedLightModelComboBox.SelectedIndexChanged += new System.EventHandler(this.PredefinedLightModelComboBox_SelectedIndexChanged);
			}
		}
	}

	/// <summary>
	/// Wraps the light list, whose selection drives the copy from the selected light into the
	/// property controls.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NListBox LightsListBox
	{
		get
		{
			return this._LightsListBox;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._LightsListBox != null)
			{
				this._LightsListBox.SelectedIndexChanged -= new System.EventHandler(this.LightsListBox_SelectedIndexChanged);
			}
			this._LightsListBox = value;
			if (this._LightsListBox != null)
			{
				this._LightsListBox.SelectedIndexChanged += new System.EventHandler(this.LightsListBox_SelectedIndexChanged);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NButton GlobalAmbientLightButton
	{
		get
		{
			return this._GlobalAmbientLightButton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._GlobalAmbientLightButton != null)
			{
				this._GlobalAmbientLightButton.Click -= new System.EventHandler(this.GlobalAmbientLightButton_Click);
			}
			this._GlobalAmbientLightButton = value;
			if (this._GlobalAmbientLightButton != null)
			{
				this._GlobalAmbientLightButton.Click += new System.EventHandler(this.GlobalAmbientLightButton_Click);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NButton AddLightButton
	{
		get
		{
			return this._AddLightButton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._AddLightButton != null)
			{
				this._AddLightButton.Click -= new System.EventHandler(this.AddLightButton_Click);
			}
			this._AddLightButton = value;
			if (this._AddLightButton != null)
			{
				this._AddLightButton.Click += new System.EventHandler(this.AddLightButton_Click);
			}
		}
	}

	private Nevron.UI.WinForm.Controls.NButton DeleteLightButton
	{
		get
		{
			return this._DeleteLightButton;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		set
		{
			if (this._DeleteLightButton != null)
			{
				this._DeleteLightButton.Click -= new System.EventHandler(this.DeleteLightButton_Click);
			}
			this._DeleteLightButton = value;
			if (this._DeleteLightButton != null)
			{
				this._DeleteLightButton.Click += new System.EventHandler(this.DeleteLightButton_Click);
			}
		}
	}

	/// <summary>
	/// Enabled only while the model has at least one light source; the rebuild, add and delete code
	/// all maintain this.
	/// </summary>
	private Nevron.UI.WinForm.Controls.NTabControl LightPropertiesTabControl;

	private Nevron.UI.WinForm.Controls.NTabPage ColorTabPage;

	private Nevron.UI.WinForm.Controls.NTabPage PositionTabPage;

	private Nevron.UI.WinForm.Controls.NTabPage DirectionTabPage;
	private Nevron.UI.WinForm.Controls.NTabPage SettingsTabPage;

	private System.Windows.Forms.Label label1;

	private System.Windows.Forms.Label label2;

	private System.Windows.Forms.Label label3;

	private System.Windows.Forms.Label label4;

	private System.Windows.Forms.Label label5;

	private System.Windows.Forms.Label label6;

	private System.Windows.Forms.Label label7;

	private System.Windows.Forms.Label label8;

	private System.Windows.Forms.Label label9;

	private System.Windows.Forms.Label label10;

	private System.Windows.Forms.Label label11;

	private System.Windows.Forms.Label label12;

	/// <summary>
	/// Loads a predefined scheme into the chart's own light model rather than into a separate copy,
	/// then rebuilds the panel's controls from it.
	/// </summary>
	private void PredefinedLightModelComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		// The reference is re-read from the first chart each time, so every other handler edits
		// the model the chart actually renders with.
		this.m_LightModel = this.m_ChartControl.Charts[0].LightModel;
		// The combo index becomes the enum value directly; this relies on the item order set in
		// Initialize.
		this.m_LightModel.SetPredefinedLightModel((PredefinedLightModel)PredefinedLightModelComboBox.SelectedIndex);

		// Rebuilds the checkboxes and light list before the redraw, so the controls show the
		// scheme just loaded.
		UpdateControlsFromLightModel();
		// Redraws the chart so the new lighting becomes visible.
		m_ChartControl.Refresh();
	}

	/// <summary>
	///	Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components;

	/// <summary>
	/// Copies the light model's global flags into the checkboxes and rebuilds the light list from
	/// scratch. m_LightModel must already be assigned.
	/// </summary>
	private void UpdateControlsFromLightModel()
	{
		// update main controls
		EnableLightingCheckBox.Checked = m_LightModel.EnableLighting;
		// Assigning Checked can fire the CheckedChanged handlers, which write the same value back
		// to the model and redraw. The result is unchanged, but a change may trigger an extra
		// redraw.
		EnableLocalviewpointLightingCheckBox.Checked = m_LightModel.LocalViewpointLighting;

		// Light sources
		LightsListBox.Items.Clear();
		// One entry per light source, in collection order, so list index i always names
		// LightSources[i].
		for (int i = 0; i < m_LightModel.LightSources.Count; i++)
		{
			StringBuilder sb = new StringBuilder();
			// AppendFormat returns the builder itself, so the item stored is the StringBuilder and
			// the list shows its text. Labels are 1-based, so three lights show as "Light 1" to
			// "Light 3".
			LightsListBox.Items.Add (sb.AppendFormat ("Light {0}", i + 1));
		}
		// With no lights there is nothing to select, so the property tabs are disabled.
		if (m_LightModel.LightSources.Count == 0)
		{
			LightPropertiesTabControl.Enabled = false;
		}
		else
		{
			LightPropertiesTabControl.Enabled = true;
			// Selecting the first entry fires LightsListBox_SelectedIndexChanged, which fills the
			// property controls from light 0.
			LightsListBox.SelectedIndex = 0;
		}
	}
	
	/// <summary>
	/// Maps the list selection to a light source. It returns null when nothing is selected (index
	/// -1) or when the index is past the end of the collection, and callers treat null as "do
	/// nothing".
	/// </summary>
	private NLightSource GetCurrentLight()
	{
		int index = LightsListBox.SelectedIndex;

		if (index >= m_LightModel.LightSources.Count || index < 0)
			return null;

		// return the light source
		return (NLightSource)m_LightModel.LightSources[index];
	}

	/// <summary>
	/// Copies the selected light into every property control. When no light is selected, the
	/// controls keep their old values.
	/// </summary>
	private void UpdateCurrentLightControls()
	{
		NLightSource ls = GetCurrentLight();

		if (ls != null)
		{
			// Returns early when a copy in either direction is already running; see m_bUpdating.
			if (m_bUpdating)
				return;
			// Raised before the up-down values are set, because each assignment raises
			// ValueChanged. Without it, the first assignment (X position) would write the
			// still-stale Y, Z, direction and settings values back into the light.
			m_bUpdating = true;

			// Float values are cast to decimal here, so a light whose value falls outside the
			// up-down's Minimum/Maximum (for example a position beyond ±500) cannot be shown
			// as-is.
			XPosUpDown.Value = (decimal)ls.Position.X;
			YPosUpDown.Value = (decimal)ls.Position.Y;
			ZPosUpDown.Value = (decimal)ls.Position.Z;

			XDirectionUpDown.Value = (decimal)ls.Direction.X;
			YDirectionUpDown.Value = (decimal)ls.Direction.Y;
			ZDirectionUpDown.Value = (decimal)ls.Direction.Z;

			// Any light source type other than Directional shows as unchecked.
			DirectionalCheck.Checked = (ls.LightSourceType == LightSourceType.Directional);

			SpotCutoffAngleUpDown.Value = (decimal)ls.SpotCutoff;
			ConstantAttenuationUpDown.Value = (decimal)ls.ConstantAttenuation;
			LinearAttenuationUpDown.Value = (decimal)ls.LinearAttenuation;
			QuadraticAttenuationUpDown.Value = (decimal)ls.QuadraticAttenuation;
			SpotExponentUpDown.Value = (decimal)ls.SpotExponent;

			// Cleared only after all controls hold the new light's values, so later user edits are
			// written back again.
			m_bUpdating = false;
		}
	}

	/// <summary>
	/// Writes every property control back into the selected light, not just the control that
	/// changed, and then redraws. For example, changing X position to 10 also rewrites the light's
	/// direction, attenuation and spot values from what the controls currently show.
	/// </summary>
	private void UpdateCurrentLightFromControls()
	{
		NLightSource ls = GetCurrentLight();

		if (ls != null)
		{
			// Skips the write while UpdateCurrentLightControls is filling the controls, so a
			// partly loaded set of values is never stored.
			if (m_bUpdating)
				return;
			// Held during the write so that any nested call to either copy method returns early.
			m_bUpdating = true;

			// Each decimal is converted to float for the vector; the three up-downs together form
			// one position.
			ls.Position = new NVector3DF(Convert.ToSingle(XPosUpDown.Value), Convert.ToSingle(YPosUpDown.Value), Convert.ToSingle(ZPosUpDown.Value));
			ls.Direction = new NVector3DF(Convert.ToSingle(XDirectionUpDown.Value), Convert.ToSingle(YDirectionUpDown.Value), Convert.ToSingle(ZDirectionUpDown.Value));

			// The single checkbox covers two types: checked gives Directional and unchecked always
			// gives Point.
			if (DirectionalCheck.Checked)
				ls.LightSourceType = LightSourceType.Directional;
			else
				ls.LightSourceType = LightSourceType.Point;

			ls.SpotCutoff = Convert.ToSingle(SpotCutoffAngleUpDown.Value);

			ls.ConstantAttenuation = Convert.ToSingle(ConstantAttenuationUpDown.Value);
			ls.LinearAttenuation = Convert.ToSingle(LinearAttenuationUpDown.Value);
			ls.QuadraticAttenuation = Convert.ToSingle(QuadraticAttenuationUpDown.Value);

			ls.SpotExponent = Convert.ToSingle(SpotExponentUpDown.Value);

			m_bUpdating = false;

			// Called after the flag is cleared, so the redraw happens outside the guarded section.
			m_ChartControl.Refresh();
		}
	}

	/// <summary>
	/// Writes straight to the model without the m_bUpdating guard, then redraws.
	/// </summary>
	private void EnableLightingCheckBox_CheckedChanged(object sender, System.EventArgs e)
	{
		m_LightModel.EnableLighting = EnableLightingCheckBox.Checked;
		m_ChartControl.Refresh();
	}

	private void EnableLocalviewpointLightingCheckBox_CheckedChanged(object sender, System.EventArgs e)
	{
		m_LightModel.LocalViewpointLighting = EnableLocalviewpointLightingCheckBox.Checked;
		m_ChartControl.Refresh();
	}

	/// <summary>
	/// The dialog opens with the current global ambient colour; cancelling leaves the model
	/// untouched.
	/// </summary>
	private void GlobalAmbientLightButton_Click(object sender, System.EventArgs e)
	{
		ColorDialog dlg = new ColorDialog();
		dlg.Color = m_LightModel.GlobalAmbientLight;
		if (dlg.ShowDialog() != DialogResult.OK)
			return;

		m_LightModel.GlobalAmbientLight = dlg.Color;
		m_ChartControl.Refresh();
	}

	/// <summary>
	/// Edits the ambient colour of the selected light only; with no selection the button does
	/// nothing. The diffuse and specular handlers below follow the same steps for their own colour.
	/// </summary>
	private void AmbientColorButton_Click(object sender, System.EventArgs e)
	{
		NLightSource ls = GetCurrentLight();
		if (ls == null)
			return;

		// Preloading the dialog with the light's current colour means pressing OK without changes
		// keeps that colour.
		ColorDialog dlg = new ColorDialog();
		dlg.Color = ls.Ambient;
		if (dlg.ShowDialog() != DialogResult.OK)
			return;

		ls.Ambient = dlg.Color;
		m_ChartControl.Refresh();
	}

	private void DiffuseColorButton_Click(object sender, System.EventArgs e)
	{
		NLightSource ls = GetCurrentLight();
		if (ls == null)
			return;

		ColorDialog dlg = new ColorDialog();
		dlg.Color = ls.Diffuse;
		if (dlg.ShowDialog() != DialogResult.OK)
			return;

		ls.Diffuse = dlg.Color;
		m_ChartControl.Refresh();
	}

	private void SpecularColorButton_Click(object sender, System.EventArgs e)
	{
		NLightSource ls = GetCurrentLight();
		if (ls == null)
			return;

		ColorDialog dlg = new ColorDialog();
		dlg.Color = ls.Specular;
		if (dlg.ShowDialog() != DialogResult.OK)
			return;

		ls.Specular = dlg.Color;
		m_ChartControl.Refresh();
	}

	private void NLightsGeneralUC_Load(object sender, System.EventArgs e)
	{
	}

	/// <summary>
	/// Every position, direction, type and settings control funnels into the same full write-back,
	/// so all of these handlers behave identically.
	/// </summary>
	private void DirectionalCheck_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void XDirectionUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	/// <summary>
	/// Goes the other way from the handlers around it: it copies the newly selected light into the
	/// controls.
	/// </summary>
	private void LightsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightControls();
	}

	private void XPosUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void YPosUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void ZPosUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void YDirectionUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void ZDirectionUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void SpotCutoffAngleUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void ConstantAttenuationUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void LinearAttenuationUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void QuadraticAttenuationUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	private void SpotExponentUpDown_ValueChanged(object sender, System.EventArgs e)
	{
		UpdateCurrentLightFromControls();
	}

	/// <summary>
	/// Appends a new light with default values and selects it. With two lights, count is 2, the new
	/// entry is labelled "Light 3" and index 2 is selected.
	/// </summary>
	private void AddLightButton_Click(object sender, System.EventArgs e)
	{
		StringBuilder sb = new StringBuilder();

		// create a new object
		NLightSource ls = new NLightSource();

		// add it at end
		int count = m_LightModel.LightSources.Count;
		// The label uses count + 1 at the time of adding, so after deletions it can repeat a label
		// that is already in the list.
		LightsListBox.Items.Add (sb.AppendFormat ("Light {0}", count + 1));
		// The source must be in the model before the selection below, because selecting fires
		// UpdateCurrentLightControls, which looks the light up by index.
		m_LightModel.LightSources.Add(ls);

		// select it
		LightsListBox.SelectedIndex = count;

		// Re-enables the tabs in case the list was empty before this add.
		LightPropertiesTabControl.Enabled = true;

		m_ChartControl.Refresh();
	}

	/// <summary>
	/// Removes the selected light from both the list and the model at the same index, keeping them
	/// aligned. Remaining labels are not renumbered, so deleting "Light 2" of three leaves "Light
	/// 1" and "Light 3".
	/// </summary>
	private void DeleteLightButton_Click(object sender, System.EventArgs e)
	{
		// get current light selection
		int index = LightsListBox.SelectedIndex;

		// no selection
		if (index == -1)
			return;

		// Both collections lose the same position, so list index i still names LightSources[i]
		// afterwards.
		LightsListBox.Items.RemoveAt(index);
		m_LightModel.LightSources.RemoveAt(index);

		// select
		--index;
		// Selection moves to the previous entry, or to the first entry when index 0 was deleted.
		// With three lights, deleting index 0 gives -1, which is clamped to 0, and index 0 exists
		// among the two left.
		if (index < 0)
			index = 0;

		// Deleting the only light gives index 0 against a count of 0, so the tabs are disabled and
		// nothing is selected.
		if (index < m_LightModel.LightSources.Count)
		{
			LightPropertiesTabControl.Enabled = true;
			// Fires the selection handler, which loads the newly selected light into the controls.
			LightsListBox.SelectedIndex = index;
		}
		else
			LightPropertiesTabControl.Enabled = false;

		// Redraws so the removed light no longer contributes to the lighting.
		m_ChartControl.Refresh();
	}
}
#endregion
}
