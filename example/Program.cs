/*
 * Builds a window filled by a ScheduleBox. It adds three rows and four bars placed by day offsets
 * from today, wires the control's events to console output and then runs the message loop. Each
 * bar shows one option: the default look, flat style with its own colour, a tooltip, or a context
 * menu whose item removes that bar. When the user selects a time span, a new bar is added over
 * that span.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Scheduling;
using Scheduling.Controls;

namespace Example
{
	/// <summary>
	/// A form that hosts a ScheduleBox with a few rows and bars.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "ScheduleBox example";
			form.Size = new Size(800, 400);
			ScheduleBox box = new ScheduleBox();
			box.Dock = DockStyle.Fill;
			box.ShowTimeLineSelection = true;
			form.Controls.Add(box);

			DateTime today = DateTime.Today;
			Row alpha = new Row("Alpha");
			Row beta = new Row("Beta");
			Row gamma = new Row("Gamma");
			box.Rows.Add(alpha);
			box.Rows.Add(beta);
			box.Rows.Add(gamma);

			box.TimeLines.Add(new TimeLine(today.AddDays(1), today.AddDays(3), "Gradient") { ParentRow = alpha });
			box.TimeLines.Add(new TimeLine(today.AddDays(2), today.AddDays(5), "Flat") { ParentRow = beta, PaintStyle = PaintStyle.Flat, BackColor = Color.SteelBlue });
			box.TimeLines.Add(new TimeLine(today.AddDays(4), today.AddDays(6), "Tooltip") { ParentRow = gamma, ToolTipText = "A bar with a tooltip" });
			// AddDays(6.5) starts this bar at noon, half way into a day.
			TimeLine withMenu = new TimeLine(today.AddDays(6.5), today.AddDays(8), "Menu") { ParentRow = alpha, BackColor = Color.IndianRed };
			// The menu delegate captures withMenu, so Remove gets this exact bar. The delegate
			// only runs when the item is clicked, which is after the Add below.
			withMenu.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Remove", delegate { box.TimeLines.Remove(withMenu); }) });
			box.TimeLines.Add(withMenu);

			// The selected span arrives as a start and an end time, raised when the mouse button
			// is released after a drag over empty cells.
			box.TimeSelectionChanged += delegate(object sender, SelectionEventArgs e)
			{
				Console.WriteLine("TimeSelectionChanged {0:yyyy-MM-dd HH:mm} - {1:yyyy-MM-dd HH:mm}", e.StartValue, e.EndValue);
				// The new bar goes on whichever row Rows.SelectedRow reports at the moment the
				// event fires.
				box.TimeLines.Add(new TimeLine(e.StartValue, e.EndValue, "New") { ParentRow = box.Rows.SelectedRow });
			};
			box.TimeLineClick += delegate(object sender, EventArgs e)
			{
				Console.WriteLine("TimeLineClick " + ((TimeLine)sender).Text);
			};
			box.TimeLineDoubleClick += delegate(object sender, EventArgs e)
			{
				Console.WriteLine("TimeLineDoubleClick " + ((TimeLine)sender).Text);
			};
			Application.Run(form);
		}
	}
}
