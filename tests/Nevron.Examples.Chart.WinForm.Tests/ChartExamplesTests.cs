/*
 * Opens one chart example on the form the program shows, changes its private controls through
 * reflection and checks the axis view range or the chart's light model. Every test calls Show
 * first; Get and AnswerColorDialog then work on the example and chart control it stores in the
 * fields. xUnit creates a new instance for each test, so Dispose closes that test's form. Colour
 * dialogs are modal, so AnswerColorDialog answers them from a timer that ticks inside the dialog's
 * own message loop.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.Chart;
using Nevron.Chart.WinForm;
using Nevron.Examples.Chart.WinForm;
using Nevron.Examples.Framework.WinForm;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Nevron.Examples.Chart.WinForm.Tests
{
	// Drives the chart examples through their own controls on the form the program shows
	// (NExamplesProgram.CreateForm), and reads the chart's state back.
	public class ChartExamplesTests : IDisposable
	{
		Form m_Form;
		NExampleBaseUC m_Example;
		NChartControl m_ChartControl;

		void Show(string example)
		{
			// A fixed seed makes any data the example draws from this shared generator repeat on
			// every run, so the asserted values stay stable.
			NExampleUserControl.Random = new Random(7);
			m_Form = NExamplesProgram.CreateForm(example);
			m_Form.Show();
			// Lets the shown form handle its pending messages before its controls are looked up.
			Application.DoEvents();
			// Single throws when the form holds no such control or more than one, so a change in
			// the form's layout fails here.
			m_Example = m_Form.Controls.OfType<NExampleBaseUC>().Single();
			m_ChartControl = m_Form.Controls.OfType<NChartControl>().Single();
		}

		public void Dispose()
		{
			// Null when Show never ran or threw before the form was created.
			if (m_Form != null)
				m_Form.Dispose();
		}

		// The example's control of that name (a private field or property).
		T Get<T>(string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			// A field is tried first; without one the property of that name is read, and a name
			// matching neither ends in a NullReferenceException.
			FieldInfo field = m_Example.GetType().GetField(name, flags);
			return (T)(field != null ? field.GetValue(m_Example) : m_Example.GetType().GetProperty(name, flags).GetValue(m_Example, null));
		}

		static void AssertRange(double begin, double end, NRange1DD range)
		{
			// Compared to six decimal places, since the ranges are doubles derived by division.
			Assert.Equal(begin, range.Begin, 6);
			Assert.Equal(end, range.End, 6);
		}

		[Theory]
		[InlineData("L", StandardAxis.PrimaryY)]
		[InlineData("B", StandardAxis.PrimaryX)]
		public void AxisPagingByCountSizeIndexAndBeginValue(string side, StandardAxis axisId)
		{
			Show("NAxisPagingUC");
			NAxis axis = m_ChartControl.Charts[0].Axis(axisId);
			NRange1DD data = axis.DataRange;
			NComboBox pageMode = Get<NComboBox>(side + "PageMode"), curPageMode = Get<NComboBox>(side + "CurPageMode");
			NHScrollBar index = Get<NHScrollBar>(side + "CurPageIndex"), value = Get<NHScrollBar>(side + "CurPageValue");
			// The paging arithmetic below relies on this length of 200.
			Assert.Equal(200, data.Length, 6);

			// Four pages of 200 give 50 each, so the last index is 3 and index 2 views Begin+100
			// to Begin+150.
			pageMode.SelectedIndex = 1;
			Get<NHScrollBar>(side + "PageCount").Value = 4;
			Assert.Equal(1, pageMode.SelectedIndex);
			Assert.Equal(3, index.Maximum);
			AssertRange(data.Begin, data.Begin + 50, axis.Ruler.ViewRange);
			index.Value = 2;
			AssertRange(data.Begin + 100, data.Begin + 150, axis.Ruler.ViewRange);

			// A page size of 40 gives 200 / 40 = 5 pages (last index 4); the current index stays
			// 2, viewing Begin+80 to Begin+120.
			pageMode.SelectedIndex = 2;
			Get<NHScrollBar>(side + "PageSize").Value = 40;
			Assert.Equal(4, index.Maximum);
			AssertRange(data.Begin + 80, data.Begin + 120, axis.Ruler.ViewRange);

			// Begin-value mode enables the value bar and disables the index bar; as the label
			// shows, the bar value 120 maps to a begin of 20, and the 40-wide page then spans 20
			// to 60.
			curPageMode.SelectedIndex = 1;
			value.Value = 120;
			Assert.True(value.Enabled && !index.Enabled);
			Assert.Equal("20", Get<Label>(side + "CurPageValueLabel").Text);
			AssertRange(20, 60, axis.Ruler.ViewRange);

			// Mode 0 turns paging off: all three controls are disabled and the view returns to the
			// whole data range.
			pageMode.SelectedIndex = 0;
			Assert.False(curPageMode.Enabled || index.Enabled || value.Enabled);
			AssertRange(data.Begin, data.End, axis.Ruler.ViewRange);
		}

		[Fact]
		public void PredefinedModelsListTheirLightsAndAddDeleteKeepTheListInStep()
		{
			Show("NLightsGeneralUC");
			NLightModel model = m_ChartControl.Charts[0].LightModel;
			NComboBox models = Get<NComboBox>("PredefinedLightModelComboBox");
			NListBox lights = Get<NListBox>("LightsListBox");
			Func<string[]> items = () => lights.Items.Cast<object>().Select(o => o.ToString()).ToArray();

			// NorthernLights is preselected: its lights are listed and the first is loaded.
			Assert.Equal(8, models.SelectedIndex);
			Assert.Equal(new[] { "Light 1", "Light 2", "Light 3" }, items());
			Assert.Equal(0, lights.SelectedIndex);
			Assert.Equal((decimal)((NLightSource)model.LightSources[0]).Position.X, Get<NNumericUpDown>("XPosUpDown").Value);

			// Model 0 has no lights, so the list empties, lighting is off and the light properties
			// tab is disabled.
			models.SelectedIndex = 0;
			Assert.Empty(items());
			Assert.False(Get<NTabControl>("LightPropertiesTabControl").Enabled || Get<NCheckBox>("EnableLightingCheckBox").Checked);

			models.SelectedIndex = 1;
			NLightSource soft = (NLightSource)model.LightSources[0];
			Assert.Equal(new[] { "Light 1" }, items());
			Assert.True(soft.Position.X < 0 && soft.Position.Y > 0 && Get<NCheckBox>("DirectionalCheck").Checked);

			((IButtonControl)Get<NButton>("AddLightButton")).PerformClick();
			Assert.Equal(new[] { "Light 1", "Light 2" }, items());
			Assert.Equal(1, lights.SelectedIndex);
			Assert.Equal(2, model.LightSources.Count);
			// A newly added light starts with a constant attenuation of 1.
			Assert.Equal(1m, Get<NNumericUpDown>("ConstantAttenuationUpDown").Value);

			((IButtonControl)Get<NButton>("DeleteLightButton")).PerformClick();
			Assert.Equal(new[] { "Light 1" }, items());
			// Delete removes the selected light, the added one, so the original object stays at
			// index 0.
			Assert.Same(soft, model.LightSources[0]);
			Assert.Equal(0, lights.SelectedIndex);
		}

		[Fact]
		public void SettingsAndLightEditsReachTheModelAndTheSelectedLight()
		{
			Show("NLightsGeneralUC");
			NLightModel model = m_ChartControl.Charts[0].LightModel;
			// Edits go to the selected light, index 1; firstX is checked at the end to show the
			// first light is untouched.
			Get<NListBox>("LightsListBox").SelectedIndex = 1;
			NLightSource light = (NLightSource)model.LightSources[1];
			float firstX = ((NLightSource)model.LightSources[0]).Position.X;

			Get<NCheckBox>("EnableLightingCheckBox").Checked = false;
			Get<NCheckBox>("EnableLocalviewpointLightingCheckBox").Checked = true;
			Assert.False(model.EnableLighting);
			Assert.True(model.LocalViewpointLighting);

			Color ambient = model.GlobalAmbientLight;
			AnswerColorDialog("GlobalAmbientLightButton", -1);
			Assert.Equal(ambient, model.GlobalAmbientLight);
			Color picked = AnswerColorDialog("GlobalAmbientLightButton", 0);
			// ToArgb is compared because Color equality also compares names, so a named colour
			// differs from the same ARGB value.
			Assert.Equal(picked.ToArgb(), model.GlobalAmbientLight.ToArgb());
			Assert.Equal(AnswerColorDialog("AmbientColorButton", 1).ToArgb(), light.Ambient.ToArgb());
			Assert.Equal(AnswerColorDialog("DiffuseColorButton", 2).ToArgb(), light.Diffuse.ToArgb());
			Assert.Equal(AnswerColorDialog("SpecularColorButton", 3).ToArgb(), light.Specular.ToArgb());

			Get<NCheckBox>("DirectionalCheck").Checked = true;
			Assert.Equal(LightSourceType.Directional, light.LightSourceType);
			Get<NCheckBox>("DirectionalCheck").Checked = false;
			Assert.Equal(LightSourceType.Point, light.LightSourceType);

			// Each entry holds the control's name, the value to set and a reader of the light
			// property it should reach.
			var edits = new (string, decimal, Func<float>)[]
			{
				("XPosUpDown", 12.5m, () => light.Position.X), ("YPosUpDown", -3m, () => light.Position.Y),
				("ZPosUpDown", 7m, () => light.Position.Z), ("XDirectionUpDown", 1.5m, () => light.Direction.X),
				("YDirectionUpDown", -2m, () => light.Direction.Y), ("ZDirectionUpDown", 4m, () => light.Direction.Z),
				("SpotCutoffAngleUpDown", 33m, () => light.SpotCutoff), ("ConstantAttenuationUpDown", 2m, () => light.ConstantAttenuation),
				("LinearAttenuationUpDown", 0.5m, () => light.LinearAttenuation), ("QuadraticAttenuationUpDown", 0.25m, () => light.QuadraticAttenuation),
				("SpotExponentUpDown", 9m, () => light.SpotExponent),
			};
			foreach (var (name, value, read) in edits)
			{
				Get<NNumericUpDown>(name).Value = value;
				// The control holds a decimal and the light a float, so the value is cast before
				// comparing.
				Assert.Equal((float)value, read());
			}
			Assert.Equal(firstX, ((NLightSource)model.LightSources[0]).Position.X);
		}

		// Clicks the example's button and answers the colour dialog it opens: the base colour
		// with that index and OK, or Cancel for -1. Returns the colour picked.
		Color AnswerColorDialog(string button, int swatch)
		{
			// Stays Empty when the dialog is cancelled.
			Color picked = Color.Empty;
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				// The button click below blocks in the dialog's modal loop, which still dispatches
				// timer messages, so the tick runs while the dialog is open; ticks before it
				// appears return and retry 100 ms later.
				timer.Tick += delegate
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					if (dialog == null)
						return;
					timer.Stop();
					if (swatch >= 0)
					{
						// The swatch is clicked through the protected OnClick and its colour read
						// from InternalColor, both by reflection.
						Control colors = dialog.Controls.Cast<Control>().First(c => c.GetType().Name == "BaseColorControl");
						Control color = colors.Controls[swatch];
						typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(color, new object[] { EventArgs.Empty });
						picked = (Color)color.GetType().GetProperty("InternalColor", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(color, null);
					}
					// Closing the dialog ends the modal loop, so PerformClick returns and the
					// timer is disposed.
					dialog.Controls.OfType<Button>().First(b => b.Text == (swatch >= 0 ? "OK" : "Cancel")).PerformClick();
				};
				timer.Start();
				((IButtonControl)Get<NButton>(button)).PerformClick();
			}
			return picked;
		}
	}
}
