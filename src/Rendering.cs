/*
 * Draws the parts of the schedule control with GDI+: the time header, side buttons, rows,
 * timelines, cell-selection highlights and the splitter. Each public Paint method takes a Graphics
 * and either a control or the ScheduleBox. It reads layout and colour fields from that object and
 * its parent, creates its own pens and brushes, and disposes them before returning. The shared
 * _PaintAll flag makes row, side-button and daily-header painting draw everything instead of only
 * visible items. The header walks the scroll units left to right, stepping an x position by the
 * cell width. For each unit it picks a taller or shorter divider through DrawOfficeStyleLine,
 * depending on whether the unit's time lands on a month, day, hour or half-hour boundary.
 */
#pragma warning disable 1591
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Scheduling.Controls;

#endregion

namespace Scheduling
{
	/// <summary>
	/// Paints all controls in the ScheduleBox.
	/// </summary>
	public class Rendering
	{
		#region   - Private Variables    <-

		/// <summary>
		/// When true, PaintRow and PaintSideButton draw a row even if its _Visible flag is false.
		/// The Days1 header branch also draws every unit without checking that it lies between the
		/// row start and the display rectangle's right edge. It defaults to false, and because it
		/// is internal, other code in the assembly can set it.
		/// </summary>
		internal bool _PaintAll = false;

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes the rendering paintins class.
		/// </summary>
		public Rendering()
		{
		}


		#endregion

		#region   - Methods          -    <-

		/// <summary>
		/// This methdod is used for generating Office style outlines.
		/// </summary>
		internal void DrawOfficeStyleLine(Graphics g, int Top, int Left, int Bottom, int Right, Color cLeft, Color cRight)
		{
			// Two pens, so the line has a two-tone edge: one colour on the given coordinates and
			// the other shifted one pixel right and down. The parameters arrive as Top, Left,
			// Bottom, Right, but DrawLine receives (Left, Top) to (Right, Bottom). Header callers
			// pass the same x for Left and Right, which gives a vertical divider. For example, Top
			// 10, x 50 and Bottom 30 draw (50,10)-(50,30) in cLeft and (51,11)-(51,31) in cRight.
			Pen penLeft = new Pen(cLeft);
			Pen penRight = new Pen(cRight);

			g.DrawLine(penLeft, Left, Top, Right, Bottom);
			g.DrawLine(penRight, Left + 1, Top + 1, Right + 1, Bottom + 1);
			// Both pens are created per call and released here, after both lines are drawn.
			penLeft.Dispose();
			penRight.Dispose();
		}

		/// <summary>
		/// Draws a raised point.
		/// </summary>
		internal void DrawOfficeStylePoint(Graphics g, int x, int y)
		{
			// Builds a raised dot about three pixels square, with its top-left corner at (x, y): a
			// dark top and left, a mid tone, and light pixels on the lower right.
			Pen penColourLeft = new Pen(Color.FromArgb(40, 50, 71), 1);
			Pen penColourMidLeft = new Pen(Color.FromArgb(97, 116, 152), 1);
			Pen penColourRight = new Pen(Color.FromArgb(249, 249, 251), 1);

			g.DrawLine(penColourLeft, x, y, x + 1, y);
			g.DrawLine(penColourLeft, x, y + 1, x + 2, y + 1);
			// Drawn after the dark line, so it repaints pixels x+1 and x+2 on row y+1. The light
			// pen that follows then repaints (x+2, y+1) again, so the order of these calls decides
			// the final colours.
			g.DrawLine(penColourMidLeft, x + 1, y + 1, x + 2, y + 1);

			g.DrawLine(penColourRight, x + 2, y + 1, x + 2, y + 2);
			g.DrawLine(penColourRight, x + 1, y + 2, x + 2, y + 2);
			// The three pens belong only to this call and are disposed once the dot is done.
			penColourRight.Dispose();
			penColourMidLeft.Dispose();
			penColourLeft.Dispose();

		}



		/// <summary>
		/// Paints the Header.
		/// </summary>
		public void PaintHeaderTimeLine(Graphics g, HeaderTimeLine headerTimeLine)
		{
			// Start x of unit 0 is the header's X plus the parent's row left start. Every unit
			// advances this by _CellWidth whether or not it is drawn, so unit n always sits at
			// start + n * _CellWidth. For example, X -200, RowsLeftStart 100 and CellWidth 20 put
			// unit 0 at -100 and unit 10 at 100. Unit 10 is the first to pass the visible test.
			int startxpos = headerTimeLine.Bounds.X + headerTimeLine._Parent._RowsLeftStart;

			// These are only starting values; each case below assigns the formats it uses before
			// its loop. The small minute format is read only by the 10-, 15-, 5- and 6-minute
			// cases, and each of them sets it first.
			string longFormat = "MMMM yyyy";
			string shortFormat = "dd";
			string smallshortFormat = "HHH";

			// The gradient runs top to bottom over the whole header. The fill and border are
			// painted before the switch so that dividers and labels land on top of them.
			LinearGradientBrush gradientBrush = new LinearGradientBrush(headerTimeLine.Bounds, headerTimeLine._TopColor, headerTimeLine._BottomColor, LinearGradientMode.Vertical);

			Brush textBrush = new SolidBrush(headerTimeLine._TextColor);
			Pen borderPen = new Pen(headerTimeLine._BorderColor, 1);
			DateTime startValue = headerTimeLine._Parent._StartValue;

			g.FillRectangle(gradientBrush, headerTimeLine.Bounds);
			g.DrawRectangle(borderPen, headerTimeLine.Bounds);

			// Each resolution maps one scroll unit to a time step: a day, 12 hours, or 10, 15, 30,
			// 5, 6 or 60 minutes. The branches share a pattern: _TopLine5 marks the largest
			// boundary, and shorter lines mark smaller ones. A resolution not listed here paints
			// only the background and border.
			switch(headerTimeLine._Parent._HourResolution)
			{
				case HourResolution.Days1:
				{
					longFormat = "MMMM yyyy";
					shortFormat = "dd";

					// The unit index is a day offset from the start value. The day number is drawn
					// in the bottom text row for every drawn unit. The first of a month also gets
					// the _TopLine5 divider and the month-and-year label in the top text row;
					// other days get a _TopLine2 divider.
					for(int count = 0;count < headerTimeLine._Parent._ScrollUnits;count++)
					{
						// When _PaintAll is set, every unit is drawn without the visible-range
						// test.
						if(this._PaintAll)
						{
							if(startValue.AddDays(count).Day == 1)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddDays(count).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
							g.DrawString(startValue.AddDays(count).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY);


						}
						else
						{
							// A unit is drawn only when its x is strictly left of the display
							// rectangle's right edge and at or past _RowsLeftStart. Greater than
							// RowsLeftStart - 1 is the integer form of "at least". With bool
							// operands, & evaluates both sides and gives the same result as &&.
							if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
								startxpos > headerTimeLine._Parent._RowsLeftStart - 1 )
							{
								if(startValue.AddDays(count).Day == 1)
								{
									DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
									g.DrawString(startValue.AddDays(count).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								}
								else
								{
									DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								}
								g.DrawString(startValue.AddDays(count).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY);
							}
						}
						// The advance is outside the visibility test, so hidden units still
						// reserve their width and later units keep their true positions.
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}

				// Each unit is 12 hours, so units alternate between two clock times. Only units
				// whose hour is 0 get a day divider and label; the others get the short _TopLine1
				// line. If the start value is 06:00, the hours run 6, 18, 6 and so on, never 0, so
				// no labels appear.
				case HourResolution.Hours12:
				{
					longFormat = "MMMM yyyy";
					shortFormat = "dd";

					for(int count = 0;count < headerTimeLine._Parent._ScrollUnits;count++)
					{
						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							// For example, starting at midnight on a month's last day: unit 0
							// draws _TopLine2 and that day's number. Unit 1, noon, draws a short
							// line. Unit 2 is midnight on the 1st and draws _TopLine5, the month
							// label and its day number.
							if(startValue.AddHours(count * 12).Hour == 0)
							{
								if(startValue.AddHours((count * 12)).Day == 1)
								{
									DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
									g.DrawString(startValue.AddHours((count * 12)).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								}
								else
								{
									DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								}
								// DayOfWeek counts from 0 for Sunday to 6 for Saturday. Both days get a
								// red label.
								int dayOfTheWeek = (int)startValue.AddHours((count * 12)).DayOfWeek;
								if(dayOfTheWeek == 6 | dayOfTheWeek == 0)
								{
									g.DrawString(startValue.AddHours((count * 12)).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, Brushes.Red, startxpos + 2, headerTimeLine._BottomTextPosY);
								}
								else
								{
									g.DrawString(startValue.AddHours((count * 12)).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY);
								}
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}

				// Each unit is 10 minutes. Midnight gets the tallest line, the full date on top
				// and the hour below. Any other full hour gets _TopLine3 and the hour. Minute 30
				// gets _TopLine2 and the minutes in the small font. All other units get _TopLine1.
				// The bottom labels sit two pixels lower than the day layouts.
				case HourResolution.Minutes10:
				{
					longFormat = "dddd dd MMMM yyyy";
					shortFormat = "HH";
					smallshortFormat = "mm";

					for(int i = 0;i < headerTimeLine._Parent._ScrollUnits;i++)
					{
						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							// The tests compare exact minute values. A start such as 08:05 makes
							// every minute end in 5, so no unit ever matches 0 or 30 and only
							// short lines are drawn. Starting at 23:40, units 0 and 1 are short,
							// unit 2 is midnight, and unit 5 is 00:30.
							if(startValue.AddMinutes(i * 10).Hour == 0 & startValue.AddMinutes(i * 10).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 10).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								g.DrawString(startValue.AddMinutes(i * 10).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 10).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine3, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 10).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 10).Minute == 30)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 10).ToString(smallshortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}

				// Same branch order as the 10-minute case, with 15-minute steps. Only minute 30 is
				// tested in the third branch, so quarter past and quarter to fall through to the
				// short _TopLine1 line with no label.
				case HourResolution.Minutes15:
				{
					longFormat = "dddd dd MMMM yyyy";
					shortFormat = "HH";
					smallshortFormat = "mm";

					for(int i = 0;i < headerTimeLine._Parent._ScrollUnits;i++)
					{

						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							if(startValue.AddMinutes(i * 15).Hour == 0 & startValue.AddMinutes(i * 15).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 15).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								g.DrawString(startValue.AddMinutes(i * 15).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 15).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine3, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 15).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 15).Minute == 30)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 15).ToString(smallshortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}

					break;
				}

				// Half-hour units have no minute label. Midnight and the full hours use the small
				// font for the hour. A full hour gets _TopLine2 rather than _TopLine3. Any unit
				// that is not on the hour, including minute 30, gets _TopLine1 and no text.
				case HourResolution.Minutes30:
				{
					longFormat = "dddd dd MMMM yyyy";
					shortFormat = "HH";

					for(int i = 0;i < headerTimeLine._Parent._ScrollUnits;i++)
					{

						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							if(startValue.AddMinutes(i * 30).Hour == 0 & startValue.AddMinutes(i * 30).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 30).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								g.DrawString(startValue.AddMinutes(i * 30).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 30).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 30).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}


						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}

				// Five-minute steps. The third branch takes 15, 30 and 45, so every quarter hour
				// gets _TopLine2 and a small minute label. The remaining minutes (05, 10, 20 and
				// so on) get only _TopLine1.
				case HourResolution.Minutes5:
				{
					longFormat = "dddd dd MMMM yyyy";
					shortFormat = "HH";
					smallshortFormat = "mm";

					for(int i = 0;i < headerTimeLine._Parent._ScrollUnits;i++)
					{
						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							if(startValue.AddMinutes(i * 5).Hour == 0 & startValue.AddMinutes(i * 5).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 5).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								g.DrawString(startValue.AddMinutes(i * 5).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 5).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine3, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 5).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 5).Minute == 30 | startValue.AddMinutes(i * 5).Minute == 15 | startValue.AddMinutes(i * 5).Minute == 45)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 5).ToString(smallshortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}

				// Six-minute steps, where 6 divides both 30 and 60. From a start aligned to six
				// minutes, units land exactly on each hour and half hour; for example, unit 5
				// after a full hour is minute 30.
				case HourResolution.Minutes6:
				{
					longFormat = "dddd dd MMMM yyyy";
					shortFormat = "HH";
					smallshortFormat = "mm";

					for(int i = 0;i < headerTimeLine._Parent._ScrollUnits;i++)
					{
						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							if(startValue.AddMinutes(i * 6).Hour == 0 & startValue.AddMinutes(i * 6).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 6).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
								g.DrawString(startValue.AddMinutes(i * 6).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 6).Minute == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine3, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 6).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else if(startValue.AddMinutes(i * 6).Minute == 30)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine2, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddMinutes(i * 6).ToString(smallshortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}

				// One hour per unit. Midnight gets _TopLine5 and the full date on top; every other
				// hour gets _TopLine1. Unlike the finer resolutions, the hour label in the small
				// font is drawn below for every visible unit, including midnight.
				case HourResolution.Minutes60:
				{
					longFormat = "dddd dd MMMM yyyy";
					shortFormat = "HH";

					for(int i = 0;i < headerTimeLine._Parent._ScrollUnits;i++)
					{
						if(startxpos < headerTimeLine._Parent.DisplayRectangle.Right &
							startxpos > headerTimeLine._Parent._RowsLeftStart - 1)
						{
							if(startValue.AddHours(i).Hour == 0)
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine5, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
								g.DrawString(startValue.AddHours(i).ToString(longFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._Font, textBrush, startxpos + 2, headerTimeLine._TopTextPosY);
							}
							else
							{
								DrawOfficeStyleLine(g, headerTimeLine._TopLine1, startxpos, headerTimeLine._BottomLines, startxpos, headerTimeLine._LineLeftColor, headerTimeLine._LineRightColor);
							}
							g.DrawString(startValue.AddHours(i).ToString(shortFormat, System.Globalization.CultureInfo.CurrentUICulture), headerTimeLine._SmallFont, textBrush, startxpos + 2, headerTimeLine._BottomTextPosY + 2);
						}
						startxpos = startxpos + headerTimeLine._Parent._CellWidth;
					}
					break;
				}
			}



			// These three objects were created before the switch, so they are released whichever
			// branch ran, including when no case matched.
			gradientBrush.Dispose();
			borderPen.Dispose();
			textBrush.Dispose();
		}

		/// <summary>
		/// Paints the SideButton onto the side panel.
		/// </summary>
		public void PaintSideButton(Graphics g, SideButton sideButton, Rectangle clip)
		{
			// Both branches draw the same way. _PaintAll only decides whether the row's _Visible
			// flag is consulted.
			if(_PaintAll)
			{
				Pen borderPen = new Pen(sideButton.BorderColor, 1);
				Brush backBrush = new SolidBrush(sideButton.BackColor);
				Brush foreBrush = new SolidBrush(sideButton.ForeColor);

				// SetClip replaces the Graphics clip with the given rectangle and it is not
				// restored here. Anything drawn afterwards with the same Graphics stays clipped to
				// it. The text wraps inside the button bounds, and the border is drawn last so it
				// sits over the fill.
				g.SetClip(clip);
				g.FillRectangle(backBrush, sideButton.Bounds);
				g.DrawString(sideButton._MyRow.Text, sideButton.Font, foreBrush, sideButton.Bounds);
				g.DrawRectangle(borderPen, sideButton.Bounds);
				borderPen.Dispose();
				backBrush.Dispose();
				foreBrush.Dispose();
			}
			else
			{
				// Buttons of hidden rows are skipped unless _PaintAll is set.
				if(sideButton._MyRow._Visible)
				{
					Pen borderPen = new Pen(sideButton.BorderColor, 1);
					Brush backBrush = new SolidBrush(sideButton.BackColor);
					Brush foreBrush = new SolidBrush(sideButton.ForeColor);

					g.SetClip(clip);
					g.FillRectangle(backBrush, sideButton.Bounds);
					g.DrawString(sideButton._MyRow.Text, sideButton.Font, foreBrush, sideButton.Bounds);
					g.DrawRectangle(borderPen, sideButton.Bounds);
					borderPen.Dispose();
					backBrush.Dispose();
					foreBrush.Dispose();
				}
			}
		}

		/// <summary>
		/// Paints a TimeLine onto a Row.
		/// </summary>
		public void PaintTimeLine(Graphics g, TimeLine timeLine)
		{
			// The text brush is made first because both paint styles end with the same text draw.
			// A PaintStyle other than Flat or Gradient draws only the text, with no background.
			Brush foreBrush = new SolidBrush(timeLine._ForeColor);
			if(timeLine._PaintStyle == PaintStyle.Flat)
			{
				Brush backBrush = null;
				// A timeline counts as selected only when the parent shows timeline selection and
				// this instance is the parent's selected one.
				if(timeLine._Parent._ShowTimeLineSelection & timeLine._Parent._SelectedTimeLine == timeLine)
				{
					// The selected flat fill uses the back colour at alpha 85 of 255, so what lies
					// beneath shows through.
					backBrush = new SolidBrush(Color.FromArgb(85, timeLine._BackColor));
				}
				else
				{
					backBrush = new SolidBrush(timeLine._BackColor);
				}

				g.FillRectangle(backBrush, timeLine._Bounds);
				backBrush.Dispose();
			}
			if(timeLine._PaintStyle == PaintStyle.Gradient)
			{
				Pen borderPen = null;
				Rectangle borderRect = timeLine._Bounds;
				LinearGradientBrush gradientBrush = null;
				// When selected, the fill goes from alpha 50 to alpha 75 and a 2-pixel translucent
				// pen outlines a rectangle inset by one pixel. For example, bounds (10,20,100,30)
				// give a border rectangle of (11,21,98,28).
				if(timeLine._Parent._ShowTimeLineSelection & timeLine._Parent._SelectedTimeLine == timeLine)
				{
					borderPen = new Pen(Color.FromArgb(50, timeLine._BackColor), 2);
					borderRect = new Rectangle(timeLine._Bounds.X + 1, timeLine._Bounds.Y + 1, timeLine._Bounds.Width - 2, timeLine._Bounds.Height - 2);
					gradientBrush = new LinearGradientBrush(timeLine._Bounds, Color.FromArgb(50, timeLine._BackColor), Color.FromArgb(75, timeLine._BackColor), LinearGradientMode.Vertical);
				}
				else
				{
					borderPen = new Pen(timeLine._BackColor, 1);
					// DrawRectangle covers x through x + width, so subtracting 1 keeps the 1-pixel
					// outline on the last pixel inside the bounds. For example, (10,20,100,30)
					// becomes (10,20,99,29), which ends at x 109 and y 49.
					borderRect = new Rectangle(timeLine._Bounds.X, timeLine._Bounds.Y, timeLine._Bounds.Width - 1, timeLine._Bounds.Height - 1);
					gradientBrush = new LinearGradientBrush(timeLine._Bounds, Color.FromArgb(75, timeLine._BackColor), timeLine._BackColor, LinearGradientMode.Vertical);
				}

				g.FillRectangle(gradientBrush, timeLine._Bounds);
				g.DrawRectangle(borderPen, borderRect);


				gradientBrush.Dispose();
				borderPen.Dispose();
			}
			// Text is drawn last, over the fill and border, and wraps inside the timeline's
			// bounds.
			g.DrawString(timeLine.Text, timeLine.Font, foreBrush, timeLine._Bounds);
			foreBrush.Dispose();
		}


		/// <summary>
		/// Paints the rows of the ScheduleBox.
		/// </summary>
		public void PaintRow(Graphics g, Row row)
		{
			SolidBrush backBrush = null;
			Pen borderPen = null;
			// Both branches paint the same fill, border and design-mode mark. _PaintAll only
			// bypasses the row's _Visible test.
			if(this._PaintAll)
			{
				backBrush = new SolidBrush(row.BackColor);
				borderPen = new Pen(row.BorderColor, 1);
				g.FillRectangle(backBrush, row.Bounds);
				g.DrawRectangle(borderPen, row.Bounds);
				// In design mode the selected row gets a second outline inset 5 pixels on each
				// side. For example, bounds (0,40,300,25) give (5,45,290,15). The same border pen
				// is reused, so it is disposed only after this.
				if(row == row._Parent._SelectedRow & row._Parent.InDesignMode())
				{
					g.DrawRectangle(borderPen, row.Bounds.X + 5, row.Bounds.Y + 5, row.Bounds.Width - 10, row.Bounds.Height - 10);
				}
				borderPen.Dispose();
				backBrush.Dispose();
			}
			else
			{
				// Hidden rows are skipped unless _PaintAll is set.
				if(row._Visible)
				{
					backBrush = new SolidBrush(row.BackColor);
					borderPen = new Pen(row.BorderColor, 1);
					g.FillRectangle(backBrush, row.Bounds);
					g.DrawRectangle(borderPen, row.Bounds);
					if(row == row._Parent._SelectedRow & row._Parent.InDesignMode())
					{
						g.DrawRectangle(borderPen, row.Bounds.X + 5, row.Bounds.Y + 5, row.Bounds.Width - 10, row.Bounds.Height - 10);
					}
					borderPen.Dispose();
					backBrush.Dispose();
				}
			}
		}  // PaintRow(...)

		/// <summary>
		/// Paints the selected cells in the band above the rows.
		/// </summary>
		public void PaintTopSelection(Graphics g, ScheduleBox parent)
		{
			// Draws only while a cell selection is in progress and the mouse-down x lies strictly
			// inside the row region horizontally. The band has a height of _TopSelectionHeight and
			// ends just above _RowTopStart.
			if(parent._IsSelectingCells)
			{
				Rectangle rowRect = parent._RowRegion;
				if(parent._MouseDownLocX < rowRect.Right & parent._MouseDownLocX > rowRect.Left)
				{
					Brush topSelection = new SolidBrush(parent._TopSelectionColor);
					// Converts pixel positions to cell indexes relative to the first column.
					// Integer division truncates, so any point inside a cell maps to that cell.
					// For example, with RowsLeftStart 100, header X 0 and CellWidth 20, a press at
					// x = 165 gives (165 - 100) / 20 = 3.
					int cellDownLocX = (parent._MouseDownLocX - parent._RowsLeftStart - parent._HeaderTimeLine.Bounds.X) / parent._CellWidth;
					int cellLocX = (parent._MouseLocX - parent._RowsLeftStart - parent._HeaderTimeLine.Bounds.X) / parent._CellWidth;
					int tempInt;
					// When dragging leftward, the two cell indexes are swapped so that
					// cellDownLocX is always the left cell.
					if(cellLocX < cellDownLocX)
					{
						tempInt = cellLocX;  //  Echange les valeurs 
						cellLocX = cellDownLocX;
						cellDownLocX = tempInt;
					}
					// Adding one to the right index makes the right edge include the last selected
					// cell. For example, cells 3 to 5 with width 20, row start 100 and header X 0
					// give a left of 160, a right of 220 and a width of 60, which is three cells.
					cellLocX++;
					cellLocX *= parent._CellWidth;
					cellDownLocX *= parent._CellWidth;
					cellLocX += parent._RowsLeftStart + parent._HeaderTimeLine.Bounds.X;
					cellDownLocX += parent._RowsLeftStart + parent._HeaderTimeLine.Bounds.X;
					// The left edge is clamped to the row region and the right edge to the
					// header's right edge. This keeps a drag past either side from painting
					// outside the grid.
					if(cellDownLocX < rowRect.Left)
					{
						cellDownLocX = rowRect.Left;
					}
					if(cellLocX > parent._HeaderTimeLine.Bounds.Right)
					{
						cellLocX = parent._HeaderTimeLine.Bounds.Right;
					}
					int mainWidth = cellLocX - cellDownLocX;
					// Offsetting by one and shrinking by one leaves each cell's left and top pixel
					// unpainted inside the band.
					Rectangle topRect = new Rectangle(cellDownLocX + 1, parent._RowTopStart - parent._TopSelectionHeight + 1, mainWidth - 1, parent._TopSelectionHeight - 1);
					g.FillRectangle(topSelection, topRect);
					topSelection.Dispose();
				}
			}
		}  // PaintTopSelection()

		/// <summary>
		/// Paints the selected cells on the selected row.
		/// </summary>
		public void PaintSelection(Graphics g, ScheduleBox parent)
		{

			// Same cell arithmetic as the top band, but it is skipped in design mode. It paints
			// across the height of the rows collection's selected row, in that row's own selection
			// colour.
			if(parent._IsSelectingCells & !parent.InDesignMode())
			{
				Row selectedRow = parent._Rows.SelectedRow;
				Brush rowSelection = new SolidBrush(selectedRow._SelectionColor);
				int cellDownLocX = (selectedRow._Parent._MouseDownLocX - parent._RowsLeftStart - parent._HeaderTimeLine.Bounds.X) / selectedRow._Parent._CellWidth;
				int cellLocX = (selectedRow._Parent._MouseLocX - parent._RowsLeftStart - parent._HeaderTimeLine.Bounds.X) / selectedRow._Parent._CellWidth;
				int tempInt;
				if(cellLocX < cellDownLocX)
				{
					tempInt = cellLocX;  //  Echange les valeurs 
					cellLocX = cellDownLocX;
					cellDownLocX = tempInt;
				}
				cellLocX++;
				cellLocX *= selectedRow._Parent._CellWidth;
				cellDownLocX *= selectedRow._Parent._CellWidth;
				cellLocX += parent._HeaderTimeLine.Bounds.X + selectedRow._Parent._RowsLeftStart;
				cellDownLocX += parent._HeaderTimeLine.Bounds.X + selectedRow._Parent._RowsLeftStart;
				// Here only the right edge is clamped to the header's right edge; the left edge is
				// used as computed.
				if(cellLocX > selectedRow._Parent._HeaderTimeLine.Bounds.Right)
				{
					cellLocX = selectedRow._Parent._HeaderTimeLine.Bounds.Right;
				}
				int mainWidth = cellLocX - cellDownLocX;
				Rectangle rowRectangle = new Rectangle(cellDownLocX + 1, selectedRow.Bounds.Top + 1, mainWidth - 1, selectedRow.Bounds.Height - 1);
				g.FillRectangle(rowSelection, rowRectangle);
				rowSelection.Dispose();
			}
		}  // PaintSelection()


		/// <summary>
		///  Paints the SplitterBounds.
		/// </summary>
		public void PaintSplitter(Graphics g, ScheduleBox parent)
		{
			//Get the colors.
			Color lightColor = Color.FromArgb(89, 135, 214);
			Color darkColor = Color.FromArgb(0, 45, 150);

			//Create the gradient brush and paint the column.
			Rectangle splitRect = parent._SplitterBounds;
			// Horizontal mode shades the splitter from the light colour on its left to the dark
			// colour on its right.
			LinearGradientBrush gradientBrush = new LinearGradientBrush(splitRect, lightColor, darkColor, LinearGradientMode.Horizontal);
			g.FillRectangle(gradientBrush, splitRect);

			int Rowcount = parent._Rows.Count;
			// The grip starts Rowcount pixels above the middle. With Rowcount / 2 dots spaced 4
			// pixels apart, the dots span about 2 * Rowcount pixels centred on the splitter. For
			// example, top 0, bottom 200 and 10 rows give gripTop = 90 and five dots at 90, 94,
			// 98, 102 and 106.
			int gripTop = (splitRect.Bottom + splitRect.Top) / 2 - Rowcount;
			// The grip sits two pixels left of the centre so the roughly three-pixel dot straddles
			// it. For example, a 6-pixel splitter at left 0 puts the dots at x 1 to 3.
			int gripLeft = splitRect.Left + (splitRect.Width / 2) - 2;

			// Rowcount / 2 truncates, so 0 or 1 rows draw no grip, and 7 rows draw three dots.
			for(int i = 0;i < Rowcount / 2;i++)
			{
				DrawOfficeStylePoint(g, gripLeft, gripTop + (i * 4));

			}

			// Only the gradient brush needs disposing here; each dot's pens are released inside
			// DrawOfficeStylePoint.
			gradientBrush.Dispose();
		}  // PaintSplitter()
		#endregion



	} // End Class Rendering

} // End namespace Scheduling
#pragma warning restore 1591
