/*
 * Holds the display settings for peak labels on a pane and turns them into a drawing callback.
 * Each setter except Vertical invalidates the pane when its value changes. GetDrawPeakLabels
 * builds a new drawer for the current mode and returns its Draw method as a DrawPeakLabels
 * delegate. The caller passes each peak with fNotifyEnd false, then makes one final call with
 * fNotifyEnd true to finish drawing and release resources. DrawAll draws each label at once, while
 * DrawNonOverlap and DrawHighestPeaks collect LabelInfo records and draw them only on the final
 * call.
 */
namespace Agilent.MassSpectrometry.GUI.Plot {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Text;
	using System.ComponentModel;
	using System.Diagnostics;

	/// <summary>
	/// Specifies the display mode of peak labels.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PeakLabels {
		/// <summary>
		/// The drawers in this class ignore x, y, text and color on the final call made with
		/// fNotifyEnd true; that call only flushes collected labels and frees resources.
		/// </summary>
		internal delegate void DrawPeakLabels(PlotPane plotPane, double x, double y, string text, Color color, bool fNotifyEnd);

		/// <summary>
		/// <c>PeakLabels</c> class error category.
		/// </summary>
		private const string CatError = "[ERROR] PaekLabels";

		Pane m_pane;
		bool m_visible;
		PeakLabelMode m_mode;
		/// <summary>
		/// Null means "use the plot control's font", as resolved by the Font getter.
		/// </summary>
		Font m_font;
		/// <summary>
		/// Number of labels drawn in HighestPeaks mode; defaults to 5.
		/// </summary>
		int m_modeParameter = 5;
		ICustomDrawPeakLabels m_customDraw;
		bool m_vertical;

		internal PeakLabels(Pane pane) {
			m_pane = pane;
		}

		/// <summary>
		/// Gets or sets whether the peak labels are visible. 
		/// </summary>
		public bool Visible {
			get { return m_visible; }
			set {
				if (m_visible != value) {
					m_visible = value;
					m_pane.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the font used to draw labels. By default, returns the value of <see cref="PlotControl.Font"/>.
		/// </summary>
		public Font Font {
			get { return (m_font != null) ? m_font : m_pane.PlotControl.Font; }
			set {
				if (!Object.ReferenceEquals(m_font, value)) {
					m_font = value;
					m_pane.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the label mode.
		/// </summary>
		public PeakLabelMode Mode {
			get { return m_mode; }
			set {
				if (m_mode != value) {
					m_mode = value;
					m_pane.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the custom draw object.
		/// </summary>
		public ICustomDrawPeakLabels CustomDraw {
			get { return m_customDraw; }
			set {
				if (!Object.ReferenceEquals(m_customDraw, value)) {
					m_customDraw = value;
					m_pane.Invalidate();
				}
			}
		}

		/// <summary>
		/// In <see cref="PeakLabelMode.HighestPeaks"/> mode, gets or sets the number of peaks for which labels are drawn.
		/// </summary>
		public int ModeParameter {
			get { return m_modeParameter; }
			set {
				if (m_modeParameter != value) {
					m_modeParameter = value;
					m_pane.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to draw the text from bottom to top.
		/// </summary>
		public bool Vertical {
			get { return m_vertical; }
			// Unlike the other setters this does not invalidate the pane, so a new value takes
			// effect only when GetDrawPeakLabels is next called.
			set { m_vertical = value; }
		}

		/// <summary>
		/// Returns null when labels are hidden or the mode is unknown. Each call creates a fresh
		/// drawer that copies the current Font, Vertical and ModeParameter, so later changes do not
		/// affect a delegate already handed out.
		/// </summary>
		internal DrawPeakLabels GetDrawPeakLabels() {
			if (!m_visible) {
				return null;
			}

			switch (m_mode) {
				case PeakLabelMode.All: {
						DrawAll drawAll = new DrawAll(Font, m_vertical);
						return new DrawPeakLabels(drawAll.Draw);
					}
				case PeakLabelMode.NonOverlap: {
						DrawNonOverlap drawNonOverlap = new DrawNonOverlap(Font, m_vertical);
						return new DrawPeakLabels(drawNonOverlap.Draw);
					}
				case PeakLabelMode.HighestPeaks: {
						DrawHighestPeaks drawHighestPeaks = new DrawHighestPeaks(Font, m_modeParameter, m_vertical);
						return new DrawPeakLabels(drawHighestPeaks.Draw);
					}
				default:
					Trace.WriteLineIf(ts.TraceError, "Unknown PeakLabelMode - " + m_mode.ToString(), CatError);
					return null;
			}
		}

		/// <summary>
		/// Text is centred horizontally on the anchor point. In horizontal mode, Far line alignment
		/// puts the text's bottom edge at the anchor, so the label sits above the peak.
		/// </summary>
		static StringFormat CreateStringFormat(bool vertical) {
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = vertical ? StringAlignment.Center : StringAlignment.Far;
			format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
			return format;
		}

		/// <summary>
		/// Converts the peak to window pixels and measures the text. In vertical mode, width and
		/// height are swapped because the text is drawn rotated. info.y is then clamped so the
		/// label's bottom is not below the plot area and its top is not above it. For example, with
		/// AreaTop 10, a label 14 pixels tall and y 20, 20 - 14 &lt; 10 gives y = 24.
		/// </summary>
		static LabelInfo CreateLabelInfo(PlotPane plotPane, double x, double y, string text, Color color, Font font, bool vertical) {
			LabelInfo info = new LabelInfo();

			info.dataX = x;
			info.dataY = y;

			info.x = plotPane.DataToWindowX(x);
			info.y = plotPane.DataToWindowY(y);

			info.text = text;
			info.color = color;
			info.draw = true;

			SizeF sizeF = plotPane.Graphics.MeasureString(text, font);
			if (vertical) {
				info.size.Height = sizeF.Width;
				info.size.Width = sizeF.Height;
				if (info.y > plotPane.AreaTop + plotPane.AreaHeight) {
					info.y = (int)(plotPane.AreaTop + plotPane.AreaHeight);
				}
				if (info.y - sizeF.Width < plotPane.AreaTop) {
					info.y = (int)(plotPane.AreaTop + sizeF.Width);
				}
			} else {
				info.size = sizeF;
				// For a negative peak, the anchor moves down by one text height so the
				// bottom-anchored label is drawn below the point instead of over the bar.
				if (0 > info.dataY) {
					info.y += (int)Math.Round(info.size.Height, MidpointRounding.AwayFromZero);
				}
				if (info.y > plotPane.AreaTop + plotPane.AreaHeight) {
					info.y = (int)(plotPane.AreaTop + plotPane.AreaHeight);
				}
				if (info.y - sizeF.Height < plotPane.AreaTop) {
					info.y = (int)(plotPane.AreaTop + sizeF.Height);
				}
			}

			return info;
		}

		/// <summary>
		/// Orders labels by ascending data X.
		/// </summary>
		static int XCompare(LabelInfo a, LabelInfo b) {
			return a.dataX.CompareTo(b.dataX);
		}

		/// <summary>
		/// Labels with draw false sort first, because false compares below true. Then come larger
		/// absolute intensities, with ties broken by ascending X. The overlap pass therefore meets
		/// taller peaks before shorter ones.
		/// </summary>
		static int DrawYXCompare(LabelInfo a, LabelInfo b) {
			int compare = a.draw.CompareTo(b.draw);
			if (compare == 0) {
				compare = Math.Abs(b.dataY).CompareTo(Math.Abs(a.dataY));
			}
			if (compare == 0) {
				compare = a.dataX.CompareTo(b.dataX);
			}
			return compare;
		}

		/// <summary>
		/// Orders labels by descending signed data Y, so negative peaks rank lowest.
		/// </summary>
		static int YCompare(LabelInfo a, LabelInfo b) {
			return b.dataY.CompareTo(a.dataY);
		}

		/// <summary>
		/// Draws every label immediately, with no collision checks, reusing one brush while
		/// consecutive labels share a colour.
		/// </summary>
		class DrawAll {
			Font m_font;
			StringFormat m_stringFormat;
			Brush m_brush;
			/// <summary>
			/// Starts as Color.Empty so the first label creates a brush. A label whose colour is
			/// itself Color.Empty never gets a brush and is skipped by the null check below.
			/// </summary>
			Color m_lastColor = Color.Empty;
			bool m_vertical;

			internal DrawAll(Font font, bool vertical) {
				m_font = font;
				m_vertical = vertical;
				m_stringFormat = PeakLabels.CreateStringFormat(m_vertical);
			}

			internal void Draw(PlotPane plotPane, double x, double y, string text, Color color, bool fNotifyEnd) {
				if (fNotifyEnd) {
					m_font = null;
					if (m_stringFormat != null) {
						m_stringFormat.Dispose();
					}
					m_stringFormat = null;
					if (m_brush != null) {
						m_brush.Dispose();
					}
					m_brush = null;
					return;
				}

				if (!m_lastColor.Equals(color)) {
					if (m_brush != null) {
						m_brush.Dispose();
					}
					m_brush = new SolidBrush(color);
					m_lastColor = color;
				}
				if (m_brush == null) {
					return;
				}

				int windowX = plotPane.DataToWindowX(x);
				int windowY = plotPane.DataToWindowY(y);
				SizeF sizeF = plotPane.Graphics.MeasureString(text, m_font);
				if (m_vertical) {
					if (windowY > plotPane.AreaTop + plotPane.AreaHeight) {
						windowY = (int)(plotPane.AreaTop + plotPane.AreaHeight);
					}
					if (windowY - sizeF.Width < plotPane.AreaTop) {
						windowY = (int)(plotPane.AreaTop + sizeF.Width);
					}
					// The layout rectangle is text-height wide and text-width tall, centred on the
					// peak's X with its bottom at windowY.
					GraphicsHelper.DrawStringBottomUp(plotPane.Graphics, text, m_font, m_brush, new RectangleF(windowX - sizeF.Height / 2f, windowY - sizeF.Width, sizeF.Height, sizeF.Width), m_stringFormat);
				} else {
					// The shared format is changed per label: positive or zero peaks are
					// bottom-anchored above the point, and negative peaks are top-anchored below
					// it.
					m_stringFormat.LineAlignment = (0 <= y) ? StringAlignment.Far : StringAlignment.Near;
					if (windowY > plotPane.AreaTop + plotPane.AreaHeight) {
						windowY = (int)(plotPane.AreaTop + plotPane.AreaHeight);
					}
					if (windowY - sizeF.Height < plotPane.AreaTop) {
						windowY = (int)(plotPane.AreaTop + sizeF.Height);
					}
					plotPane.Graphics.DrawString(text, m_font, m_brush, windowX, windowY, m_stringFormat);
				}
			}
		}

		/// <summary>
		/// Holds one collected label. dataX and dataY are in data units, x and y in window pixels,
		/// and y is the label's bottom edge. size is already swapped for vertical text, and draw
		/// marks whether the label survives filtering.
		/// </summary>
		class LabelInfo {
			public double dataX;
			public double dataY;
			public int x;
			public int y;
			public string text;
			public Color color;
			public SizeF size;
			public bool draw;

			public LabelInfo() {
			}
		}

		/// <summary>
		/// Collects all labels, then on the final call filters them in two passes and draws the
		/// survivors.
		/// </summary>
		class DrawNonOverlap {
			Font m_font;
			bool m_vertical;
			List<LabelInfo> m_infoList;

			internal DrawNonOverlap(Font font, bool vertical) {
				m_infoList = new List<LabelInfo>();
				m_font = font;
				m_vertical = vertical;
			}

			internal void Draw(PlotPane plotPane, double x, double y, string text, Color color, bool fNotifyEnd) {
				if (fNotifyEnd) {
					Draw(plotPane);
					m_font = null;
					if (m_infoList != null) {
						m_infoList.Clear();
					}
					m_infoList = null;
					return;
				}

				m_infoList.Add(CreateLabelInfo(plotPane, x, y, text, color, m_font, m_vertical));
			}

			/// <summary>
			/// First pass, in X order: a label is hidden if it sticks out of the plot area
			/// horizontally, or if a taller peak of the same sign lies within its horizontal span.
			/// For example, a label at x 100 and 40 pixels wide spans 80 to 120, so a taller
			/// same-sign peak at x 110 hides it.
			/// </summary>
			void Draw(PlotPane plotPane) {
				m_infoList.Sort(new Comparison<LabelInfo>(XCompare));

				// remove obstructed labels
				int num = m_infoList.Count, i, j;
				LabelInfo li, li2;
				for (i = 0; i < num; i++) {
					li = m_infoList[i];
					if (li.x - li.size.Width / 2f < plotPane.AreaLeft) {
						li.draw = false;
					} else if (li.x + li.size.Width / 2f > plotPane.AreaLeft + plotPane.AreaWidth) {
						li.draw = false;
					} else {
						for (j = i - 1; j >= 0; j--) {
							li2 = m_infoList[j];
							// Neighbours are scanned outward and the scan stops at the first one
							// whose label no longer reaches this label's span.
							if (li2.x + li2.size.Width / 2f <= li.x - li.size.Width / 2f) {
								break;
							}
							if ((0 < li2.dataY && 0 < li.dataY && li2.dataY > li.dataY) || (0 > li2.dataY && 0 > li.dataY && li2.dataY < li.dataY)) {
								if (li2.x >= li.x - li.size.Width / 2f) {
									li.draw = false;
									break;
								}
							}
						}
						if (li.draw) {
							for (j = i + 1; j < num; j++) {
								li2 = m_infoList[j];
								if (li2.x - li2.size.Width / 2f >= li.x + li.size.Width / 2f) {
									break;
								}
								if ((0 < li2.dataY && 0 < li.dataY && li2.dataY > li.dataY) || (0 > li2.dataY && 0 > li.dataY && li2.dataY < li.dataY)) {
									if (li2.x <= li.x + li.size.Width / 2f) {
										li.draw = false;
										break;
									}
								}
							}
						}
					}
				}

				// remove overlapping labels
				m_infoList.Sort(new Comparison<LabelInfo>(PeakLabels.DrawYXCompare));
				LabelInfo li3;
				LabelInfo li4;
				// Second pass: each surviving label is checked against the surviving labels sorted
				// before it, which are taller. If their rectangles intersect, the later, shorter
				// label is hidden.
				for (i = 0; i < num; i++) {
					li3 = m_infoList[i];
					if (li3.draw) {
						for (j = i - 1; j >= 0; j--) {
							li4 = m_infoList[j];
							if (!li4.draw || li4.y - li4.size.Height > li3.y || li4.y < li3.y - li3.size.Height || li4.x + li4.size.Width / 2f < li3.x - li3.size.Width / 2f || li4.x - li4.size.Width / 2f > li3.x + li3.size.Width / 2f) {
								continue;
							}
							li3.draw = false;
							break;
						}
					}
				}

				// draw
				Color lastColor = Color.Transparent;
				Brush brush = null;
				StringFormat format = CreateStringFormat(m_vertical);
				for (int k = 0; k < num; k++) {
					LabelInfo li5 = m_infoList[k];
					if (li5.draw) {
						if (!li5.color.Equals(lastColor)) {
							if (brush != null) {
								brush.Dispose();
							}
							brush = new SolidBrush(li5.color);
							lastColor = li5.color;
						}
						if (m_vertical) {
							GraphicsHelper.DrawStringBottomUp(plotPane.Graphics, li5.text, m_font, brush, new RectangleF(li5.x - li5.size.Width / 2f, li5.y - li5.size.Height, li5.size.Width, li5.size.Height), format);
						} else {
							plotPane.Graphics.DrawString(li5.text, m_font, brush, li5.x, li5.y, format);
						}
					}
				}

				format.Dispose();
				if (brush != null) {
					brush.Dispose();
				}
			}
		}

		/// <summary>
		/// Collects all labels and, on the final call, draws those of the ModeParameter highest
		/// peaks.
		/// </summary>
		class DrawHighestPeaks {
			Font m_font;
			int m_numPeaks;
			bool m_vertical;
			List<LabelInfo> m_infoList;

			internal DrawHighestPeaks(Font font, int numPeaks, bool vertical) {
				m_font = font;
				m_numPeaks = numPeaks;
				m_vertical = vertical;
				m_infoList = new List<LabelInfo>();
			}

			internal void Draw(PlotPane plotPane, double x, double y, string text, Color color, bool fNotifyEnd) {
				// With zero peaks requested, every call, including the final one, returns
				// immediately, so nothing is collected or drawn.
				if (0 == m_numPeaks) {
					return;
				}

				if (fNotifyEnd) {
					Draw(plotPane);
					m_font = null;
					if (m_infoList != null) {
						m_infoList.Clear();
					}
					m_infoList = null;
					return;
				}

				m_infoList.Add(CreateLabelInfo(plotPane, x, y, text, color, m_font, m_vertical));
			}

			void Draw(PlotPane plotPane) {
				if (0 == m_infoList.Count) {
					return;
				}

				m_infoList.Sort(new Comparison<LabelInfo>(YCompare));

				Color lastColor = Color.Empty;
				Brush brush = null;
				StringFormat format = CreateStringFormat(m_vertical);
				// Draws the top m_numPeaks labels by signed intensity, or all of them if fewer
				// were collected.
				for (int i = 0; i < m_numPeaks && i < m_infoList.Count; i++) {
					LabelInfo li = m_infoList[i];
					if (!li.color.Equals(lastColor)) {
						if (brush != null) {
							brush.Dispose();
						}
						brush = new SolidBrush(li.color);
						lastColor = li.color;
					}
					if (m_vertical) {
						GraphicsHelper.DrawStringBottomUp(plotPane.Graphics, li.text, m_font, brush, new RectangleF(li.x - li.size.Width / 2f, li.y - li.size.Height, li.size.Width, li.size.Height), format);
					} else {
						plotPane.Graphics.DrawString(li.text, m_font, brush, li.x, li.y, format);
					}
				}
				// Also draws labels that tie the last one drawn. For example, with 2 peaks
				// requested and Y values 9, 7, 7, 5, the labels for 9, 7 and 7 are drawn, and the
				// scan stops at 5.
				for (int i = m_numPeaks; i < m_infoList.Count; i++) {
					LabelInfo li = m_infoList[i];
					if (m_infoList[m_numPeaks - 1].dataY > li.dataY) {
						break;
					}
					if (!li.color.Equals(lastColor)) {
						if (brush != null) {
							brush.Dispose();
						}
						brush = new SolidBrush(li.color);
						lastColor = li.color;
					}
					if (m_vertical) {
						GraphicsHelper.DrawStringBottomUp(plotPane.Graphics, li.text, m_font, brush, new RectangleF(li.x - li.size.Width / 2f, li.y - li.size.Height, li.size.Width, li.size.Height), format);
					} else {
						plotPane.Graphics.DrawString(li.text, m_font, brush, li.x, li.y, format);
					}
				}

				if (brush != null) {
					brush.Dispose();
				}
				format.Dispose();
			}
		}
	}
}
