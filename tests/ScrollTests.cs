/*
 * Checks that the scrollbars and the splitter move every drawn part together. The horizontal
 * scroll value is subtracted from the x of the header, rows and bars. The vertical one is
 * subtracted from the y of the rows, side buttons, splitter and bars. A resize must keep both
 * offsets. Dragging the splitter widens the side buttons and shifts the row region, header and
 * bars by the same amount.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Scheduling.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>The scrollbars and the splitter.</summary>
	public class ScrollTests : HostedTests
	{
		[Fact]
		public void HorizontalScrollMovesHeaderRowsAndBarsAlongTheAxis()
		{
			ScheduleBox box = this.host.Box;
			Row row = this.host.AddRow("row");
			TimeLine bar = this.host.AddBar(row, 5, 6);
			bar.PaintStyle = PaintStyle.Flat;
			this.host.Scroll(box.hScrollBar, 200);

			// The header starts at -200, and the row and the bar shift left by the same 200. The
			// bar starts at day 5, which is 10 cells or 250 pixels past the row start.
			Assert.Equal(-200, box._HeaderTimeLine.Bounds.X);
			Assert.Equal(box._RowsLeftStart - 200, row.Bounds.X);
			Assert.Equal(box._RowsLeftStart + 250 - 200, bar._Bounds.X);
			// y 68 lies inside the bar (51 to 69), where a flat bar paints its default Teal.
			Assert.Equal(Color.Teal.ToArgb(), this.host.Paint().GetPixel(bar._Bounds.X + 40, 68).ToArgb());

			// A row added while scrolled takes the scroll position too.
			Assert.Equal(box._RowsLeftStart - 200, this.host.AddRow("new").Bounds.X);
		}

		[Fact]
		public void VerticalScrollMovesRowsSideButtonsSplitterAndBars()
		{
			ScheduleBox box = this.host.Box;
			Row first = this.host.AddRow("first");
			while(box.Rows.Count * 20 <= box._RowRegion.Height + 60)
				this.host.AddRow("row");
			// Rows[5] starts at 50+5×20 = 150, so a vertical scroll of 60 puts it at 90.
			Row sixth = box.Rows[5];
			TimeLine bar = this.host.AddBar(sixth, 1, 2);
			bar.PaintStyle = PaintStyle.Flat;
			this.host.Scroll(box.vScrollBar, 60);

			Assert.Equal(90, sixth.Bounds.Y);
			Assert.Equal(90, sixth.MyButton.Bounds.Y);
			Assert.Equal(91, bar._Bounds.Y);
			// The splitter moves up with the rows. The first row, now at -10, lies above the row
			// region and is marked not visible.
			Assert.Equal(50 - 60, box._SplitterBounds.Y);
			Assert.Equal(-10, first.Bounds.Y);
			Assert.False(first._Visible);
			Assert.True(sixth._Visible);
			Assert.Equal(Color.Teal.ToArgb(), this.host.Paint().GetPixel(bar._Bounds.X + 40, 108).ToArgb());

			// A resize keeps both scroll positions on the header, rows, side buttons and bars.
			this.host.Scroll(box.hScrollBar, 200);
			// Widening the form relays the control, and DoEvents lets that run before the
			// positions are read.
			this.host.Form.Width += 100;
			Application.DoEvents();
			Assert.Equal(-200, box._HeaderTimeLine.Bounds.X);
			Assert.Equal(new Point(box._RowsLeftStart - 200, 90), sixth.Bounds.Location);
			Assert.Equal(90, sixth.MyButton.Bounds.Y);
			// Day 1 is 2 cells, or 50 pixels, past the row start, then shifted left 200 by the
			// horizontal scroll.
			Assert.Equal(new Point(box._RowsLeftStart + 50 - 200, 91), bar._Bounds.Location);
		}

		[Fact]
		public void DraggingTheSplitterMovesTheBoundaryAndEverythingFollows()
		{
			ScheduleBox box = this.host.Box;
			Row row = this.host.AddRow("row");
			TimeLine bar = this.host.AddBar(row, 1, 2);
			bar.PaintStyle = PaintStyle.Flat;
			int header = box._HeaderTimeLine.Bounds.Width;
			// The press at x 128 lands on the splitter at its starting place, and the 50-pixel
			// drag moves it from 125 to 175.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, 128, 60);
			this.host.Mouse("OnMouseMove", MouseButtons.Left, 178, 60);
			this.host.Mouse("OnMouseUp", MouseButtons.Left, 178, 60);
			// A later move with no button held must leave the splitter where it is.
			this.host.Mouse("OnMouseMove", MouseButtons.None, 100, 60);

			Assert.Equal(175, box.SplitterPosX);
			Assert.Equal(175, box._SplitterBounds.X);
			Assert.Equal(175, row.MyButton.Bounds.Width);
			// Rows now start at 175+7 = 182, just past the 7-pixel splitter, and the header grows
			// by the same 50 pixels.
			Assert.Equal(new Rectangle(182, 50, 90 * 25, 20), row.Bounds);
			Assert.Equal(182, box._RowRegion.X);
			Assert.Equal(header + 50, box._HeaderTimeLine.Bounds.Width);
			Assert.Equal(182 + 50, bar._Bounds.X);
			Bitmap bitmap = this.host.Paint();
			Assert.Equal(row.MyButton.BackColor.ToArgb(), bitmap.GetPixel(172, 60).ToArgb());
			Assert.Equal(Color.Teal.ToArgb(), bitmap.GetPixel(182 + 90, 68).ToArgb());
		}
	}
}
