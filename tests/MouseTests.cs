/*
 * Drives the ScheduleBox through its protected mouse and click handlers via the shared host, and
 * checks cell selection and bar events. The constructor's TimeSelectionChanged handler stores the
 * last SelectionEventArgs, so a null field means no selection was raised. Tests press, move and
 * release at cell centres given by host.CellX, mostly at y 60, which lies inside the first row.
 * They then read painted pixels or event results. The cases cover the selection highlight and its
 * times, drag direction, presses on bars, presses on areas that cover scrolled rows, and
 * right-click menus.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Scheduling.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>Cell selection and the events of the bars.</summary>
	public class MouseTests : HostedTests
	{
		/// <summary>
		/// Last selection raised. It stays null unless a drag over empty cells ends with a mouse
		/// up.
		/// </summary>
		SelectionEventArgs selection;

		public MouseTests()
		{
			this.host.Box.TimeSelectionChanged += (sender, e) => this.selection = e;
		}

		[Fact]
		public void DragAlongARowHighlightsTheCellsAndRaisesTheirTimes()
		{
			ScheduleBox box = this.host.Box;
			Row row = this.host.AddRow("row");
			this.host.Mouse("OnMouseDown", MouseButtons.Left, this.host.CellX(3), 60);
			this.host.Mouse("OnMouseMove", MouseButtons.Left, this.host.CellX(5), 60);

			Bitmap bitmap = this.host.Paint();
			foreach(int cell in new int[] {3, 5})
			{
				// Both end cells take the row's SelectionColor, and the header strip just above
				// the rows, at y 46, takes TopSelectionColor in the same columns.
				Assert.Equal(row.SelectionColor.ToArgb(), bitmap.GetPixel(this.host.CellX(cell), 60).ToArgb());
				Assert.Equal(box.TopSelectionColor.ToArgb(), bitmap.GetPixel(this.host.CellX(cell), 46).ToArgb());
			}
			Assert.Equal(Color.LemonChiffon.ToArgb(), bitmap.GetPixel(this.host.CellX(6), 60).ToArgb());
			// Nothing is raised while the button is still down.
			Assert.Null(this.selection);

			this.host.Mouse("OnMouseUp", MouseButtons.Left, this.host.CellX(5), 60);
			// Each default cell is 12 hours, so cells 3 to 5 run from 3×12 = 36 hours to (5+1)×12
			// = 72 hours. The end is the end of the last cell.
			Assert.Equal(this.host.Today.AddHours(36), this.selection.StartValue);
			Assert.Equal(this.host.Today.AddHours(72), this.selection.EndValue);
			// After release the highlight is gone and cell 4 paints in the row colour again.
			Assert.Equal(Color.LemonChiffon.ToArgb(), this.host.Paint().GetPixel(this.host.CellX(4), 60).ToArgb());
		}

		[Fact]
		public void DragFromRightToLeftGivesTheSameCells()
		{
			this.host.AddRow("row");
			this.host.Mouse("OnMouseDown", MouseButtons.Left, this.host.CellX(5), 60);
			this.host.Mouse("OnMouseMove", MouseButtons.Left, this.host.CellX(3), 60);
			this.host.Mouse("OnMouseUp", MouseButtons.Left, this.host.CellX(3), 60);
			// The times match the left-to-right drag, so start and end are put in order whatever
			// the drag direction.
			Assert.Equal(this.host.Today.AddHours(36), this.selection.StartValue);
			Assert.Equal(this.host.Today.AddHours(72), this.selection.EndValue);
		}

		[Fact]
		public void PressOnABarSelectsItInsteadOfStartingASelection()
		{
			Row row = this.host.AddRow("row");
			TimeLine bar = this.host.AddBar(row, 1, 2);
			this.host.AddBar(row, 4, 5);
			// The bar spans days 1 to 2, which is cells 2 and 3. The press selects it, and the
			// drag across to cell 6 then raises no selection.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, this.host.CellX(2), 60);
			this.host.Mouse("OnMouseMove", MouseButtons.Left, this.host.CellX(6), 60);
			this.host.Mouse("OnMouseUp", MouseButtons.Left, this.host.CellX(6), 60);
			Assert.Same(bar, this.host.Box.TimeLines.SelectedTimeLine);
			Assert.Null(this.selection);
		}

		[Fact]
		public void ClickAndDoubleClickOnABarRaiseItsEvents()
		{
			ScheduleBox box = this.host.Box;
			TimeLine bar = this.host.AddBar(this.host.AddRow("row"), 1, 2);
			object clicked = null, doubleClicked = null;
			box.TimeLineClick += (sender, e) => clicked = sender;
			box.TimeLineDoubleClick += (sender, e) => doubleClicked = sender;

			// Cell 6 holds no bar, so the following click and double click raise no bar event.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, this.host.CellX(6), 60);
			Host.Raise(box, "OnClick", EventArgs.Empty);
			Host.Raise(box, "OnDoubleClick", EventArgs.Empty);
			Assert.Null(clicked);
			Assert.Null(doubleClicked);

			this.host.Mouse("OnMouseDown", MouseButtons.Left, this.host.CellX(2), 60);
			Host.Raise(box, "OnClick", EventArgs.Empty);
			Assert.Same(bar, clicked);
			Host.Raise(box, "OnDoubleClick", EventArgs.Empty);
			Assert.Same(bar, doubleClicked);
		}

		[Fact]
		public void PressesOutsideTheRowRegionHitNoRowOrBarScrolledUnderThem()
		{
			ScheduleBox box = this.host.Box;
			TimeLine bar = this.host.AddBar(this.host.AddRow("row"), 0, 2);
			object clicked = null;
			box.TimeLineClick += (sender, e) => clicked = sender;
			this.host.Scroll(box.hScrollBar, 200);

			// The row now starts under the side buttons and the bar ends there.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, box.SplitterPosX + 3, 60);
			// SplitterPosX + 3 falls inside the 7-pixel splitter strip, not a row cell, so
			// pressing and releasing there selects nothing.
			this.host.Mouse("OnMouseUp", MouseButtons.Left, box.SplitterPosX + 3, 60);
			Assert.Null(this.selection);
			// x 20 is on the side buttons, where the scrolled bar now lies, and the click must not
			// reach it.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, 20, 60);
			Host.Raise(box, "OnClick", EventArgs.Empty);
			Assert.Null(clicked);

			// Adds rows until they overflow the row region by more than 60 pixels, so that a
			// vertical scroll of 60 is possible.
			while(box.Rows.Count * 20 <= box._RowRegion.Height + 60)
				this.host.AddRow("row");
			this.host.Scroll(box.vScrollBar, 60);
			// The third row now lies under the header's day labels.
			this.host.Mouse("OnMouseDown", MouseButtons.Left, this.host.CellX(3), 35);
			this.host.Mouse("OnMouseMove", MouseButtons.Left, this.host.CellX(5), 35);
			this.host.Mouse("OnMouseUp", MouseButtons.Left, this.host.CellX(5), 35);
			Assert.Null(this.selection);
		}

		[Fact]
		public void RightPressOnABarWithAMenuSelectsItAndShowsTheMenuUnderIt()
		{
			ScheduleBox box = this.host.Box;
			Row row = this.host.AddRow("row");
			TimeLine bar = this.host.AddBar(row, 1, 2);
			TimeLine plain = this.host.AddBar(row, 4, 5);
			bar.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("item") });
			Point shownAt = Point.Empty;
			// BeginInvoke queues the work into that loop. The menu window is read from Menu's
			// non-public Wnd field, its origin is converted to box coordinates, and hiding it lets
			// the press call below return.
			bar.ContextMenu.Popup += delegate
			{
				// Mono's menu runs its own loop until its window is hidden.
				box.BeginInvoke((MethodInvoker)delegate
				{
					Control window = (Control)typeof(Menu).GetField("Wnd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bar.ContextMenu);
					shownAt = box.PointToClient(window.PointToScreen(Point.Empty));
					window.Hide();
				});
			};

			// The plain bar covers cells 8 and 9 and has no ContextMenu. A right press on it only
			// selects it, so shownAt stays empty.
			this.host.Mouse("OnMouseDown", MouseButtons.Right, this.host.CellX(8), 60);
			Assert.Same(plain, box.TimeLines.SelectedTimeLine);
			Assert.Equal(Point.Empty, shownAt);
			this.host.Mouse("OnMouseDown", MouseButtons.Right, this.host.CellX(2), 60);
			Assert.Same(bar, box.TimeLines.SelectedTimeLine);
			// The menu opens at the press's x and five pixels below the bar's bottom edge.
			Assert.Equal(new Point(this.host.CellX(2), bar._Bounds.Bottom + 5), shownAt);
		}
	}
}
