// Stand-in for the charting engine's light model (namespace Nevron.Chart): the light sources and
// lighting switches of a chart, and the nine predefined models, each a plain set of light
// sources. Nothing is lit: the stand-in paints in 2D (see NChart.cs).
using System.Collections;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Chart
{
	public enum LightSourceType { Directional, Point, Spot }
	public enum PredefinedLightModel { None, SoftTopLeft, SoftFrontal, SoftTopRight, ShinyTopLeft, ShinyFrontal, ShinyTopRight, MetallicLustre, NorthernLights }

	public class NLightSource
	{
		public LightSourceType LightSourceType = LightSourceType.Directional;
		public NVector3DF Position = new NVector3DF(0, 0, 1);
		public NVector3DF Direction = new NVector3DF(0, 0, -1);
		public Color Ambient = Color.Black, Diffuse = Color.White, Specular = Color.White;
		public float SpotCutoff = 180, SpotExponent = 0;
		public float ConstantAttenuation = 1, LinearAttenuation = 0, QuadraticAttenuation = 0;
	}

	public class NLightModel
	{
		public bool EnableLighting = true;
		public bool LocalViewpointLighting;
		public Color GlobalAmbientLight = Color.FromArgb(51, 51, 51);
		public ArrayList LightSources = new ArrayList();

		public void SetPredefinedLightModel(PredefinedLightModel model)
		{
			LightSources.Clear();
			EnableLighting = model != PredefinedLightModel.None;
			LocalViewpointLighting = false;
			GlobalAmbientLight = Color.FromArgb(51, 51, 51);
			Color soft = Color.FromArgb(170, 170, 170), dim = Color.FromArgb(40, 40, 40);
			switch (model)
			{
				case PredefinedLightModel.SoftTopLeft: Add(LightSourceType.Directional, -1, 1, 1, dim, soft, dim); break;
				case PredefinedLightModel.SoftFrontal: Add(LightSourceType.Directional, 0, 0, 1, dim, soft, dim); break;
				case PredefinedLightModel.SoftTopRight: Add(LightSourceType.Directional, 1, 1, 1, dim, soft, dim); break;
				case PredefinedLightModel.ShinyTopLeft: Add(LightSourceType.Directional, -1, 1, 1, dim, Color.Gainsboro, Color.White); break;
				case PredefinedLightModel.ShinyFrontal: Add(LightSourceType.Directional, 0, 0, 1, dim, Color.Gainsboro, Color.White); break;
				case PredefinedLightModel.ShinyTopRight: Add(LightSourceType.Directional, 1, 1, 1, dim, Color.Gainsboro, Color.White); break;
				case PredefinedLightModel.MetallicLustre:
					GlobalAmbientLight = Color.FromArgb(20, 20, 20);
					Add(LightSourceType.Directional, -1, 1, 1, Color.Black, Color.FromArgb(140, 140, 140), Color.White);
					Add(LightSourceType.Directional, 1, -1, 1, Color.Black, Color.FromArgb(90, 90, 100), Color.FromArgb(200, 200, 200));
					break;
				case PredefinedLightModel.NorthernLights:
					Add(LightSourceType.Spot, -5, 10, 5, dim, Color.FromArgb(0, 170, 90), Color.White);
					Add(LightSourceType.Spot, 0, 10, 5, dim, Color.FromArgb(40, 90, 210), Color.White);
					Add(LightSourceType.Spot, 5, 10, 5, dim, Color.FromArgb(160, 50, 170), Color.White);
					break;
			}
		}

		// A light at (x, y, z); point and spot lights face the origin.
		void Add(LightSourceType type, float x, float y, float z, Color ambient, Color diffuse, Color specular)
		{
			NLightSource light = new NLightSource();
			light.LightSourceType = type;
			light.Position = new NVector3DF(x, y, z);
			if (type != LightSourceType.Directional)
				light.Direction = new NVector3DF(-x, -y, -z);
			if (type == LightSourceType.Spot)
			{
				light.SpotCutoff = 60;
				light.SpotExponent = 10;
			}
			light.Ambient = ambient;
			light.Diffuse = diffuse;
			light.Specular = specular;
			LightSources.Add(light);
		}
	}
}
