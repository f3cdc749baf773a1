/*
 * Holds the bounds, colors and font of a side button that a ScheduleBox draws. Each appearance
 * setter stores a changed value and then invalidates the parent's whole display rectangle, so the
 * button is redrawn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Scheduling.Controls
{
	public class SideButton
	{
		/// <summary>
		/// Set only by the constructor; every setter below dereferences it to request the repaint.
		/// </summary>
		internal ScheduleBox _Parent=null;
		internal System.Drawing.Rectangle _Bounds;
		/// <summary>
		/// Gets the cell bounds
		/// </summary>
		public System.Drawing.Rectangle Bounds{get{return _Bounds;}}
		internal Color _BackColor=Color.FromArgb(129, 169, 226);
		public Color BackColor
		{
			get{return _BackColor;}
			set
			{
				// Repaints only on a real change; setting the same color again does nothing.
				if (this.BackColor!=value)
				{
					this._BackColor=value;
					_Parent.Invalidate(_Parent.DisplayRectangle);
				}
			}
		}
		internal Color _ForeColor=SystemColors.HighlightText;
		public Color ForeColor
		{
			get{return _ForeColor;}
			set
			{
				if (this.ForeColor!=value)
				{
					this._ForeColor=value;
					_Parent.Invalidate(_Parent.DisplayRectangle);
				}
			}
		}
		internal Color _BorderColor=Color.FromArgb(59, 97, 156);
		/// <summary>
		/// Sets or gets the border color
		/// </summary>
		public Color BorderColor
		{
			get{return this._BorderColor;}
			set
			{
				if (this.BorderColor!=value)
				{
					this._BorderColor=value;
					this._Parent.Invalidate(this._Parent.DisplayRectangle);
				}
			}
		}

		internal Font _Font=new Font("Trebuchet ms",10,FontStyle.Bold);
		/// <summary>
		/// Gets or Sets the text font
		/// </summary>
		public Font Font
		{
			get{return this._Font;}
			set
			{
				// Font has no equality operator, so this compares references: assigning a new but
				// identical Font still repaints.
				if (this._Font!=value)
				{
					this._Font=value;
					_Parent.Invalidate(_Parent.DisplayRectangle);
				}
			}
		}

		/// <summary>
		/// Initializes the class
		/// </summary>
		/// <param name="parent"></param>
		internal SideButton(ScheduleBox parent)
		{
			this._Parent=parent;
		}

		internal Row _MyRow=null;

	}
}
