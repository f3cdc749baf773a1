/*
 * Checks how TimeLine bars are placed, painted and attached through ScheduleBox.TimeLines. A bar's
 * bounds follow its start, its end and its ParentRow: it sits one pixel below the row top and is
 * one pixel shorter than the row. Setting any of these moves it. Collection edits set or clear the
 * bar's parent and the selected bar. Painted pixels check flat, gradient and selection-marked
 * drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Scheduling.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>Time bars on the rows.</summary>
	public class TimeLineTests : HostedTests
	{
		[Fact]
		public void BarIsDrawnOnItsRowFromStartToEndInItsStyle()
		{
			ScheduleBox box = this.host.Box;
			this.host.AddRow("one");
			Row two = this.host.AddRow("two");
			TimeLine bar = this.host.AddBar(two, 1, 2.5);
			bar.PaintStyle = PaintStyle.Flat;
			bar.BackColor = Color.Blue;
			bar.ToolTipText = "tip";
			TimeLine gradient = this.host.AddBar(two, 4, 5);

			// Days 1 to 2.5 give x = 2×25 = 50 pixels in and a width of 3 cells = 75. On row two,
			// y is 70+1 = 71 and the height is 19.
			Assert.Equal(new Rectangle(box._RowsLeftStart + 50, 71, 75, 19), bar._Bounds);
			// Setting ToolTipText registers the text on the bar's ToolTip for the box control.
			Assert.Equal("tip", bar._ToolTip.GetToolTip(box));
			Bitmap bitmap = this.host.Paint();
			Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(bar._Bounds.Right - 3, 88).ToArgb());
			// Three pixels past the bar's right edge is row background again.
			Assert.Equal(Color.LemonChiffon.ToArgb(), bitmap.GetPixel(bar._Bounds.Right + 3, 88).ToArgb());
			// The gradient runs from a light top to the full colour at the bottom.
			Assert.NotEqual(bitmap.GetPixel(gradient._Bounds.X + 40, 73), bitmap.GetPixel(gradient._Bounds.X + 40, 88));
			// y 89, the gradient bar's bottom pixel row, holds the default Teal.
			Assert.Equal(Color.Teal.ToArgb(), bitmap.GetPixel(gradient._Bounds.X + 40, 89).ToArgb());
			// The text is drawn in the bar's ForeColor.
			bool text = false;
			// Scans the first pixels of the flat blue bar at mid-height for any non-blue pixel,
			// which shows text was drawn there.
			for(int x = bar._Bounds.X + 1; x < bar._Bounds.X + 20; x++)
				text |= bitmap.GetPixel(x, 80).ToArgb() != Color.Blue.ToArgb();
			Assert.True(text);
		}

		[Fact]
		public void NewDatesOrANewRowMoveTheBar()
		{
			ScheduleBox box = this.host.Box;
			Row one = this.host.AddRow("one");
			Row two = this.host.AddRow("two");
			TimeLine bar = this.host.AddBar(one, 1, 2);

			bar.StartValue = this.host.Today.AddDays(3);
			bar.EndValue = this.host.Today.AddDays(5);
			// Days 3 to 5 give x 6×25 = 150 and a width of 4 cells = 100.
			Assert.Equal(new Rectangle(box._RowsLeftStart + 150, 51, 100, 19), bar._Bounds);
			bar.ParentRow = two;
			// A new ParentRow moves the bar down 20 to the second row and keeps its x and width.
			Assert.Equal(new Rectangle(box._RowsLeftStart + 150, 71, 100, 19), bar._Bounds);
			Assert.Equal(Color.Teal.ToArgb(), this.host.Paint().GetPixel(bar._Bounds.X + 20, 89).ToArgb());
		}

		[Fact]
		public void InsertRemoveAndClearAttachAndDetachBars()
		{
			ScheduleBox box = this.host.Box;
			Row row = this.host.AddRow("row");
			TimeLine first = this.host.AddBar(row, 1, 2);
			TimeLine inserted = new TimeLine(this.host.Today.AddDays(3), this.host.Today.AddDays(4), "inserted") { ParentRow = row };
			// Insert at 0 puts the bar first in the collection, sets its parent to the box and
			// selects it.
			box.TimeLines.Insert(0, inserted);

			Assert.Same(inserted, box.TimeLines[0]);
			Assert.Same(box, inserted._Parent);
			Assert.Same(inserted, box.TimeLines.SelectedTimeLine);
			Assert.Equal(new Rectangle(box._RowsLeftStart + 150, 51, 50, 19), inserted._Bounds);
			Assert.Equal(Color.Teal.ToArgb(), this.host.Paint().GetPixel(inserted._Bounds.X + 20, 69).ToArgb());

			box.TimeLines.Remove(inserted);
			Assert.Null(inserted._Parent);
			Assert.Single(box.TimeLines);
			// After removal the bar's old area paints as row background, though its bounds can
			// still be read.
			Assert.Equal(Color.LemonChiffon.ToArgb(), this.host.Paint().GetPixel(inserted._Bounds.X + 20, 69).ToArgb());
			// Selecting the remaining bar first shows that Clear also resets the selection.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, first._Bounds.X + 5, 60);
			Assert.Same(first, box.TimeLines.SelectedTimeLine);
			box.TimeLines.Clear();
			Assert.Null(first._Parent);
			Assert.Empty(box.TimeLines);
			Assert.Null(box.TimeLines.SelectedTimeLine);
		}

		[Fact]
		public void SelectedBarIsMarkedOnlyWithShowTimeLineSelection()
		{
			ScheduleBox box = this.host.Box;
			TimeLine bar = this.host.AddBar(this.host.AddRow("row"), 1, 2);
			// The new bar is the selected one, yet it paints plain until ShowTimeLineSelection is
			// set. Clearing SelectedTimeLine brings back the plain pixel.
			int plain = this.host.Paint().GetPixel(bar._Bounds.X + 20, 68).ToArgb();
			box.ShowTimeLineSelection = true;
			Assert.NotEqual(plain, this.host.Paint().GetPixel(bar._Bounds.X + 20, 68).ToArgb());
			box.TimeLines.SelectedTimeLine = null;
			Assert.Equal(plain, this.host.Paint().GetPixel(bar._Bounds.X + 20, 68).ToArgb());
		}
	}
}
