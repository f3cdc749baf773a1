/*
 * Checks the time axis of ScheduleBox. This covers its default range and resolution, and how each
 * HourResolution value rebuilds the cell count and widths. It also covers how StartValue, EndValue
 * and CellWidth reflow the header, rows and bars. Label colours are found by searching small pixel
 * areas, because the exact glyph positions depend on the font.
 */
using System;
using System.Drawing;
using Scheduling.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>The time axis.</summary>
	public class TimeAxisTests : HostedTests
	{
		/// <summary>
		/// Scans a 20 by 14 pixel area from (left, top) for any pixel matching the predicate.
		/// </summary>
		static bool Has(Bitmap bitmap, int left, int top, Predicate<Color> match)
		{
			for(int x = left; x < left + 20; x++)
				for(int y = top; y < top + 14; y++)
					if(match(bitmap.GetPixel(x, y)))
						return true;
			return false;
		}

		[Fact]
		public void DefaultAxisIsTodayPlus45DaysWithWeekendLabelsInRed()
		{
			ScheduleBox box = this.host.Box;
			Assert.Equal(DateTime.Today.AddDays(45), box.EndValue);
			// 45 days at 12 hours per cell gives 90 cells. The header spans those cells at 25
			// pixels plus the area left of the rows.
			Assert.Equal(90, box._ScrollUnits);
			Assert.Equal(TimeSpan.FromHours(12), box._ValuePerCell);
			Assert.Equal(90 * 25 + box._RowsLeftStart, box._HeaderTimeLine.Bounds.Width);

			Bitmap bitmap = this.host.Paint();
			int labelTop = box._HeaderTimeLine._BottomTextPosY;
			// Days from today to the next Saturday, 0 if today is one. Three days later is a
			// Tuesday, and each day is 50 pixels.
			int saturday = ((int)DayOfWeek.Saturday - (int)DateTime.Today.DayOfWeek + 7) % 7;
			int weekday = (saturday + 3) % 7;
			// A day's label stands in its midnight cell; a day is two cells at Hours12.
			Predicate<Color> red = c => c.R > 180 && c.G < 90 && c.B < 90;
			Predicate<Color> black = c => c.R < 60 && c.G < 60 && c.B < 60;
			Assert.True(Has(bitmap, box._RowsLeftStart + saturday * 50 + 2, labelTop, red));
			Assert.False(Has(bitmap, box._RowsLeftStart + weekday * 50 + 2, labelTop, red));
			Assert.True(Has(bitmap, box._RowsLeftStart + weekday * 50 + 2, labelTop, black));
			// The noon cell after it has no label.
			Assert.False(Has(bitmap, box._RowsLeftStart + weekday * 50 + 27, labelTop, black));
		}

		[Fact]
		public void EveryResolutionRebuildsAndPaintsTheAxis()
		{
			ScheduleBox box = this.host.Box;
			TimeLine bar = this.host.AddBar(this.host.AddRow("row"), 1, 2);
			// Cells per day for each resolution, indexed by the enum's numeric value, so this
			// order must follow the HourResolution declaration.
			int[] cellsPerDay = {1, 2, 24, 48, 96, 144, 240, 288};
			foreach(HourResolution resolution in Enum.GetValues(typeof(HourResolution)))
			{
				box.HourResolution = resolution;
				int cells = cellsPerDay[(int)resolution];
				Assert.Equal(45 * cells, box._ScrollUnits);
				Assert.Equal(45 * cells * 25 + box._RowsLeftStart, box._HeaderTimeLine.Bounds.Width);
				// The day 1 to day 2 bar starts one day of cells in and is exactly one day wide at
				// every resolution.
				Assert.Equal(box._RowsLeftStart + cells * 25, bar._Bounds.X);
				Assert.Equal(cells * 25, bar._Bounds.Width);
				this.host.Paint().Dispose();
			}
		}

		[Fact]
		public void RangeAndCellWidthRebuildTheLayoutAndABadRangeThrows()
		{
			ScheduleBox box = this.host.Box;
			Row row = this.host.AddRow("row");
			TimeLine bar = this.host.AddBar(row, 6, 7);

			box.StartValue = DateTime.Today.AddDays(5);
			// Starting at day 5 leaves 40 days, or 80 cells, and the day-6 bar is now one day (50
			// pixels) from the row start.
			Assert.Equal(80, box._ScrollUnits);
			Assert.Equal(box._RowsLeftStart + 50, bar._Bounds.X);
			box.EndValue = DateTime.Today.AddDays(15);
			// Ending at day 15 leaves 10 days, or 20 cells.
			Assert.Equal(20, box._ScrollUnits);
			Assert.Equal(20 * 25, row.Bounds.Width);

			box.CellWidth = 40;
			Assert.Equal(20 * 40, row.Bounds.Width);
			Assert.Equal(20 * 40 + box._RowsLeftStart, box._HeaderTimeLine.Bounds.Width);
			// With 40-pixel cells, the bar two cells in sits 80 pixels from the row start and is
			// 80 wide.
			Assert.Equal(box._RowsLeftStart + 80, bar._Bounds.X);
			Assert.Equal(80, bar._Bounds.Width);

			// An empty range and a start after the end both throw. The range and the cell count
			// stay as they were.
			Assert.ThrowsAny<Exception>(() => box.EndValue = box.StartValue);
			Assert.ThrowsAny<Exception>(() => box.StartValue = DateTime.Today.AddDays(16));
			Assert.Equal(DateTime.Today.AddDays(5), box.StartValue);
			Assert.Equal(DateTime.Today.AddDays(15), box.EndValue);
			Assert.Equal(20, box._ScrollUnits);
		}
	}
}
