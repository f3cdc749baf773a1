/*
 * Checks how ScheduleBox lays out, paints and re-lays its rows through the Rows collection. Rows
 * are 20 pixels tall and stack from y 50, each paired with a side button left of the splitter. The
 * tests read both the computed bounds and the painted pixels. Insert, RemoveAt, Remove and Clear
 * must update each row's parent, the selection and the bounds, and must drop the bars of removed
 * rows. The row count decides whether the vertical scrollbar is enabled.
 */
using System;
using System.Drawing;
using Scheduling.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>Rows, their side buttons and the splitter.</summary>
	public class RowTests : HostedTests
	{
		[Fact]
		public void AddedRowsAreDrawnOneUnderAnotherWithSideButtonsAndSplitter()
		{
			ScheduleBox box = this.host.Box;
			Row first = this.host.AddRow("first");
			Row second = this.host.AddRow("second");
			second.BackColor = Color.Pink;

			// The most recently added row becomes the selected one.
			Assert.Same(second, box.Rows.SelectedRow);
			// Each row spans 90 cells of 25 pixels (45 days at 12 hours) starting at
			// _RowsLeftStart and is 20 high. The second row therefore starts at 50+20 = 70.
			Assert.Equal(new Rectangle(box._RowsLeftStart, 50, 90 * 25, 20), first.Bounds);
			Assert.Equal(new Rectangle(box._RowsLeftStart, 70, 90 * 25, 20), second.Bounds);
			Assert.Equal(new Rectangle(0, 70, box.SplitterPosX, 20), second.MyButton.Bounds);
			// The splitter spans both rows: 7 wide and 40 high from y 50.
			Assert.Equal(new Rectangle(box.SplitterPosX, 50, 7, 40), box._SplitterBounds);

			Bitmap bitmap = this.host.Paint();
			Assert.Equal(Color.LemonChiffon.ToArgb(), bitmap.GetPixel(box._RowsLeftStart + 40, 60).ToArgb());
			Assert.Equal(Color.Pink.ToArgb(), bitmap.GetPixel(box._RowsLeftStart + 40, 80).ToArgb());
			// The pixel at y 70, where the second row begins, is Khaki rather than either row's
			// colour.
			Assert.Equal(Color.Khaki.ToArgb(), bitmap.GetPixel(box._RowsLeftStart + 40, 70).ToArgb());
			Assert.Equal(first.MyButton.BackColor.ToArgb(), bitmap.GetPixel(box.SplitterPosX - 3, 60).ToArgb());
			Color splitter = bitmap.GetPixel(box.SplitterPosX + 3, 52);
			// The splitter pixel only needs to be strongly blue and weakly red.
			Assert.True(splitter.B > 150 && splitter.R < 100);
			// The side button shows its row's text.
			bool text = false;
			for(int x = 2; x < 40; x++)
				text |= bitmap.GetPixel(x, 60).ToArgb() != first.MyButton.BackColor.ToArgb();
			Assert.True(text);
		}

		[Fact]
		public void InsertRemoveRemoveAtAndClearLayTheRowsOutAgain()
		{
			ScheduleBox box = this.host.Box;
			Row one = this.host.AddRow("one");
			TimeLine bar = this.host.AddBar(one, 1, 2);
			Row zero = new Row("zero");
			// Inserting at 0 pushes the existing row, its button and its bar down one row height.
			// The bar sits one pixel below its row's top, at 71 under 70.
			box.Rows.Insert(0, zero);

			Assert.Same(box, zero._Parent);
			Assert.Same(zero, box.Rows.SelectedRow);
			Assert.Equal(50, zero.Bounds.Y);
			Assert.Equal(70, one.Bounds.Y);
			Assert.Equal(50, zero.MyButton.Bounds.Y);
			Assert.Equal(70, one.MyButton.Bounds.Y);
			Assert.Equal(71, bar._Bounds.Y);
			this.host.Paint().Dispose();

			TimeLine gone = this.host.AddBar(zero, 5, 6);
			// Removing a row also removes its bars from TimeLines. The removed bar's cell, cell
			// 11, now paints in the colour of the row that moved up.
			box.Rows.RemoveAt(0);
			Assert.False(box.TimeLines.Contains(gone));
			Assert.Equal(Color.LemonChiffon.ToArgb(), this.host.Paint().GetPixel(this.host.CellX(11), 60).ToArgb());
			Assert.Equal(50, one.Bounds.Y);
			Assert.Equal(50, one.MyButton.Bounds.Y);
			Assert.Equal(51, bar._Bounds.Y);

			TimeLine other = this.host.AddBar(this.host.AddRow("two"), 3, 4);
			box.Rows.Remove(one);
			// Remove clears the row's parent and drops its bar, while bars on other rows stay.
			Assert.Null(one._Parent);
			Assert.False(box.TimeLines.Contains(bar));
			Assert.True(box.TimeLines.Contains(other));
			Assert.Equal(50, box.Rows[0].Bounds.Y);

			// Clear empties both collections, and painting with nothing to draw must still
			// succeed.
			box.Rows.Clear();
			Assert.Empty(box.Rows);
			Assert.Empty(box.TimeLines);
			this.host.Paint().Dispose();
		}

		[Fact]
		public void VerticalScrollbarTurnsOnWhenRowsAreTallerThanTheControl()
		{
			ScheduleBox box = this.host.Box;
			this.host.AddRow("row");
			Assert.False(box.vScrollBar.Enabled);
			// Rows are added until their total height exceeds the row region. Removing one brings
			// the total back within it and turns the scrollbar off again.
			while(box.Rows.Count * 20 <= box._RowRegion.Height)
				this.host.AddRow("row");
			Assert.True(box.vScrollBar.Enabled);
			box.Rows.RemoveAt(0);
			Assert.False(box.vScrollBar.Enabled);
		}
	}
}
