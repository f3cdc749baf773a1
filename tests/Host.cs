using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Scheduling.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scheduling.Tests
{
	/// <summary>
	/// A shown form with a docked ScheduleBox, as a program hosts it, and the mouse and scroll
	/// input that Windows Forms would send it.
	/// </summary>
	public class Host : IDisposable
	{
		public Form Form = new Form();
		public ScheduleBox Box = new ScheduleBox();
		public DateTime Today = DateTime.Today;

		public Host()
		{
			this.Form.Size = new Size(600, 300);
			this.Box.Dock = DockStyle.Fill;
			this.Form.Controls.Add(this.Box);
			this.Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			this.Form.Close();
			this.Form.Dispose();
		}

		public Row AddRow(string text)
		{
			Row row = new Row(text);
			this.Box.Rows.Add(row);
			return row;
		}

		public TimeLine AddBar(Row row, double startDay, double endDay)
		{
			TimeLine bar = new TimeLine(this.Today.AddDays(startDay), this.Today.AddDays(endDay), "bar") { ParentRow = row };
			this.Box.TimeLines.Add(bar);
			return bar;
		}

		/// <summary>X in the middle of the given cell of the unscrolled axis.</summary>
		public int CellX(int cell)
		{
			return this.Box._RowsLeftStart + cell * this.Box.CellWidth + this.Box.CellWidth / 2;
		}

		public Bitmap Paint()
		{
			Bitmap bitmap = new Bitmap(this.Box.Width, this.Box.Height);
			this.Box.DrawToBitmap(bitmap, new Rectangle(0, 0, this.Box.Width, this.Box.Height));
			return bitmap;
		}

		public static void Raise(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		public void Mouse(string method, MouseButtons button, int x, int y)
		{
			Raise(this.Box, method, new MouseEventArgs(button, 1, x, y, 0));
		}

		public void Scroll(ScrollBar bar, int value)
		{
			bar.Value = value;
			typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, value) });
		}
	}

	/// <summary>Each test gets its own shown host, closed after it.</summary>
	public abstract class HostedTests : IDisposable
	{
		protected Host host = new Host();

		public void Dispose()
		{
			this.host.Dispose();
		}
	}
}
