// Stand-in for the charting engine (namespace Nevron.Chart) that the chart examples drive.
// It keeps the state the examples set and read: labels, the chart with its axes and rulers,
// series, projection and light model. The ruler computes its paging over the axis's data range
// (the series' values, widened to whole steps of the span's power of ten). No 3D, no OpenGL:
// NChartControl paints a plain 2D picture.
using System;
using System.Collections.Generic;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Chart
{
	public enum RenderDevice { OpenGL }
	public enum StandardAxis { PrimaryY, PrimaryX, Depth }
	public enum AxisScaleMode { Full }
	public enum RulerPagingMode { None, PageCount, PageSize }
	public enum RulerCurrentPageMode { PageIndex, PageBeginValue }
	public enum SeriesType { Point, Bubble }
	public enum SeriesLegendMode { DataPoints }
	public enum PointShape { Sphere }
	public enum PredefinedProjection { OrthogonalElevated }

	public struct NRange1DD
	{
		public NRange1DD(double begin, double end) { Begin = begin; End = end; }
		public double Begin, End;
		public double Length { get { return End - Begin; } }
		public bool Contains(double v) { return v >= Begin && v <= End; }
	}

	public class NLabel
	{
		public string Text;
		public NTextStyle TextStyle = new NTextStyle();
		public ContentAlignment ContentAlignment = ContentAlignment.MiddleCenter;
		public NPointL Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(50, NRelativeUnit.ParentPercentage));
	}

	public class NLabelCollection : List<NLabel>
	{
		public NLabel AddHeader(string text)
		{
			NLabel label = new NLabel();
			label.Text = text;
			label.ContentAlignment = ContentAlignment.BottomCenter;
			label.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(2, NRelativeUnit.ParentPercentage));
			Add(label);
			return label;
		}
	}

	public class NDataSeriesDouble : List<double>
	{
		public void FillRandomRange(Random random, int count, double min, double max)
		{
			Clear();
			for (int i = 0; i < count; i++)
				Add(min + random.NextDouble() * (max - min));
		}
	}

	public class NDataLabelStyle { public bool Visible = true; }
	public class NSeriesLegend { public SeriesLegendMode Mode; }

	public abstract class NSeries
	{
		public NDataSeriesDouble Values = new NDataSeriesDouble();
		public NDataLabelStyle DataLabelStyle = new NDataLabelStyle();
		public NSeriesLegend Legend = new NSeriesLegend();
		public bool InflateMargins;
		// The x of data point i: its x value where the series has them, else its index.
		public virtual double GetX(int i) { return i; }
	}

	public class NPointSeries : NSeries
	{
		public bool UseXValues;
		public NDataSeriesDouble XValues = new NDataSeriesDouble();
		public override double GetX(int i) { return UseXValues && i < XValues.Count ? XValues[i] : i; }
	}

	public class NBubbleDataPoint
	{
		public NBubbleDataPoint(double value, double size, string label, NFillStyle fillStyle)
		{
			Value = value; Size = size; Label = label; FillStyle = fillStyle;
		}
		public double Value, Size;
		public string Label;
		public NFillStyle FillStyle;
	}

	public class NBubbleSeries : NSeries
	{
		public float MinSize = 5, MaxSize = 20;
		public PointShape BubbleShape;
		public List<NBubbleDataPoint> DataPoints = new List<NBubbleDataPoint>();
		public void AddDataPoint(NBubbleDataPoint dataPoint)
		{
			DataPoints.Add(dataPoint);
			Values.Add(dataPoint.Value);
		}
	}

	public class NSeriesCollection : List<NSeries>
	{
		public NSeries Add(SeriesType type)
		{
			NSeries series = type == SeriesType.Bubble ? (NSeries)new NBubbleSeries() : new NPointSeries();
			Add(series);
			return series;
		}
	}

	public class NProjection
	{
		public PredefinedProjection PredefinedProjection;
		public void SetPredefinedProjection(PredefinedProjection projection) { PredefinedProjection = projection; }
	}

	public class NAxis
	{
		internal NAxis(NChart chart, StandardAxis id) { m_Chart = chart; m_Id = id; Ruler = new NRuler(this); }

		public AxisScaleMode ScaleMode;
		public bool Visible = true;
		public readonly NRuler Ruler;

		// The range of the series' values on this axis, widened to whole steps of the span's power
		// of ten (values in -87..93 give -100..100); 0..1 without data.
		public NRange1DD DataRange
		{
			get
			{
				double min = double.MaxValue, max = double.MinValue;
				if (m_Id != StandardAxis.Depth)
				{
					foreach (NSeries series in m_Chart.Series)
					{
						for (int i = 0; i < series.Values.Count; i++)
						{
							double v = m_Id == StandardAxis.PrimaryY ? series.Values[i] : series.GetX(i);
							min = Math.Min(min, v);
							max = Math.Max(max, v);
						}
					}
				}
				if (min > max)
					return new NRange1DD(0, 1);
				double step = Math.Pow(10, Math.Floor(Math.Log10(Math.Max(max - min, 1e-6))));
				return new NRange1DD(Math.Floor(min / step) * step, Math.Ceiling(max / step) * step);
			}
		}

		NChart m_Chart;
		StandardAxis m_Id;
	}

	public class NRuler
	{
		internal NRuler(NAxis axis) { m_Axis = axis; }

		public RulerPagingMode PagingMode;
		public int PageCount = 2;
		public double PageSize = 50;
		public RulerCurrentPageMode CurrentPageMode;
		public int CurrentPageIndex;
		public double CurrentPageBeginValue;

		// The part of the data range that the axis shows: the whole range without paging, else the
		// current page (by index, up to the last page, or from the begin value).
		public NRange1DD ViewRange
		{
			get
			{
				NRange1DD data = m_Axis.DataRange;
				if (PagingMode == RulerPagingMode.None)
					return data;
				double size = PagingMode == RulerPagingMode.PageCount ? data.Length / Math.Max(PageCount, 1) : PageSize;
				int count = Math.Max(1, (int)Math.Ceiling(data.Length / size - 1e-9));
				double begin = CurrentPageMode == RulerCurrentPageMode.PageIndex ?
					data.Begin + Math.Min(Math.Max(CurrentPageIndex, 0), count - 1) * size : CurrentPageBeginValue;
				return new NRange1DD(begin, begin + size);
			}
		}

		NAxis m_Axis;
	}

	public class NChart
	{
		public NChart()
		{
			foreach (StandardAxis id in Enum.GetValues(typeof(StandardAxis)))
				m_Axes[id] = new NAxis(this, id);
		}

		public NSeriesCollection Series = new NSeriesCollection();
		public NProjection Projection = new NProjection();
		public NLightModel LightModel = new NLightModel();

		public NAxis Axis(StandardAxis id) { return m_Axes[id]; }

		Dictionary<StandardAxis, NAxis> m_Axes = new Dictionary<StandardAxis, NAxis>();
	}
}
