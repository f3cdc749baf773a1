using System;
using System.Drawing;
using System.Windows.Forms;

namespace Scheduling.Controls
{
	public partial class TimeLine
	{
		#region Internal Members
		internal ScheduleBox _Parent=null;
		internal Row _ParentRow=null;
		internal System.Drawing.Rectangle _Bounds;
		internal Color _BackColor=Color.Teal;
		internal bool _Visible=true;
		internal DateTime _StartValue,_EndValue;
		internal string _Text="",_ToolTipText="";
		internal Font _Font=new Font("Trebuchet ms",10);
		internal Color _ForeColor=Color.Black;
		internal object _Tag=null;
		internal ContextMenu _ContextMenu=null;
		internal PaintStyle _PaintStyle=PaintStyle.Gradient;
		internal ToolTip _ToolTip=null;

		#endregion

		#region Public Properties

		/// <summary>
		/// Sets or gets the tooltip text
		/// </summary>
		public string ToolTipText
		{
			// Bar setters check for a parent first, so a bar not yet added to a collection can be
			// configured without repainting.
			get{return this._ToolTipText;}
			set
			{
				if (this._ToolTipText!=value)
				{
					this._ToolTipText=value;
					if (this._Parent!=null)
					{
						// Each change replaces the ToolTip and disposes the old one so only one
						// stays attached to the parent control.
						if (this._ToolTip!=null)this._ToolTip.Dispose();
						this._ToolTip=new ToolTip();
						this._ToolTip.SetToolTip(_Parent,this._ToolTipText);
					}
				}
			}
		}

		/// <summary>
		/// Sets or gets the style used for paitning the timeline
		/// </summary>
		public PaintStyle PaintStyle
		{
			get{return this._PaintStyle;}
			set
			{
				if (this._PaintStyle!=value)
				{
					this._PaintStyle=value;
					if (this._Parent!=null)
					{
						// When selection is shown, the whole row region is redrawn, not just this
						// bar.
						if (this._Parent._ShowTimeLineSelection==true)
						{
							this._Parent.Invalidate(this._Parent._RowRegion);
						}
						else
							this._Parent.Invalidate(this._Bounds);
					}
				}
			}
		}

		/// <summary>
		/// Sets or gets the context menu used for timeline
		/// </summary>
		public ContextMenu ContextMenu
		{
			get{return this._ContextMenu;}
			set
			{
				this._ContextMenu=value;
			}
		}

		/// <summary>
		/// Sets or gets the tag
		/// </summary>
		public object Tag
		{
			get{return this._Tag;}
			set
			{
				this._Tag=value;
			}
		}

		/// <summary>
		/// Sets or gets the starting date of the timeline
		/// </summary>
		public DateTime StartValue
		{
			get{return this._StartValue;}
			set
			{
				if (this._StartValue!=value)
				{
					this._StartValue=value;
					// The old bounds are repainted, then the bar is placed at its new dates.
					if (this._Parent!=null)
					{
						this._Parent.Invalidate(this._Bounds);
						this.CalculateBounds();
						this.SetVisibility();
						this._Parent.Invalidate(this._Bounds);
					}
				}
			}
		}
		/// <summary>
		/// Sets or gets the ending date of the timeline
		/// </summary>
		public DateTime EndValue
		{
			get{return this._EndValue;}
			set
			{
				if (this._EndValue!=value)
				{
					this._EndValue=value;
					if (this._Parent!=null)
					{
						this._Parent.Invalidate(this._Bounds);
						this.CalculateBounds();
						this.SetVisibility();
						this._Parent.Invalidate(this._Bounds);
					}
				}
			}
		}
		/// <summary>
		/// Sets or Gets the font used for Tag text
		/// </summary>
		public Font Font
		{
			get{return this._Font;}
			set
			{
				if (this._Font!=value)
				{
					this._Font=value;
					if (this._Parent!=null)this._Parent.Invalidate(this._Bounds);
				}
			}
		}

		/// <summary>
		/// Sets or gets the Tag text
		/// </summary>
		public string Text
		{
			get{return this._Text;}
			set
			{
				if (this._Text!=value)
				{
					this._Text=value;
					if (this._Parent!=null)this._Parent.Invalidate(this._Bounds);
				}
			}
		}

		/// <summary>
		/// Sets or gets the Tag foreground color
		/// </summary>
		public Color ForeColor
		{
			get{return this._ForeColor;}
			set
			{
				if (this._ForeColor!=value)
				{
					this._ForeColor=value;
					if (this._Parent!=null)this._Parent.Invalidate(this._Bounds);
				}
			}
		}
		/// <summary>
		/// Sets or gets the parent row
		/// </summary>
		public Row ParentRow
		{
			get{return this._ParentRow;}
			set
			{
				if (this._ParentRow!=value)
				{
					this._ParentRow=value;
					if (this._Parent!=null)
					{
						// The old bounds are repainted too, so the bar leaves its old row.
						this._Parent.Invalidate(this._Bounds);
						// Bounds must be recalculated before visibility is checked, because
						// SetVisibility reads them.
						this.CalculateBounds();
						this.SetVisibility();
						this._Parent.Invalidate(this._Bounds);
					}
				}
			}
		}
		#endregion Public Properties

		#region Constructors
		/// <summary>
		/// Initializes the instance of the class
		/// </summary>
		/// <param name="startValue">Start time value</param>
		/// <param name="endValue">End time value</param>
		public TimeLine(DateTime startValue,DateTime endValue)
		{
			// CalculateBounds runs here with no parent yet; the collection's Add runs it again
			// once the parent is set.
			this._StartValue=startValue;
			this._EndValue=endValue;
			this.CalculateBounds();
		}
		/// <summary>
		/// Initializes the instance of the class
		/// </summary>
		/// <param name="startValue">Start value</param>
		/// <param name="endValue">End value</param>
		/// <param name="timeLineText">Displaying time line Text</param>
		public TimeLine(DateTime startValue,DateTime endValue,string timeLineText)
			:this(startValue,endValue)
		{
			this.Text=timeLineText;
		}

		/// <summary>
		/// Sets or gets the backcolor used for the timeline
		/// </summary>
		public Color BackColor
		{
			get{return this._BackColor;}
			set
			{
				if (this._BackColor!=value)
				{
					this._BackColor=value;
					if (this._Parent!=null)this._Parent.Invalidate(this._Bounds);
				}
			}
		}
		/// <summary>
		/// Places the timeline on its parent row, from its StartValue to its EndValue on the axis
		/// </summary>
		internal void CalculateBounds()
		{
			if (this._Parent==null || this._ParentRow==null)return;
			int axisLeft=this._Parent._HeaderTimeLine.Bounds.X+this._Parent._RowsLeftStart;
			int left=axisLeft+(int)((this._StartValue-this._Parent._StartValue).Ticks*this._Parent._CellWidth/this._Parent._ValuePerCell.Ticks);
			int right=axisLeft+(int)((this._EndValue-this._Parent._StartValue).Ticks*this._Parent._CellWidth/this._Parent._ValuePerCell.Ticks);
			this._Bounds=new Rectangle(left,this._ParentRow._Bounds.Y+1,right-left,this._ParentRow._Bounds.Height-1);
		}
		/// <summary>
		/// Sets the visibility of the timeline
		/// </summary>
		internal void SetVisibility()
		{
			// Needs both a parent row and a parent control; a hidden row hides all its bars.
			if (this._ParentRow._Visible==false)
			{
				this._Visible=false;
				return;
			}
			// Visible while the bar overlaps the display area, counted from the left edge minus
			// the row-label offset.
			if (this._Bounds.Left<this._Parent.DisplayRectangle.Right &
				this._Bounds.Right>this._Parent.DisplayRectangle.Left-this._Parent._RowsLeftStart)
			{
				this._Visible=true;	
			}
			else
				this._Visible=false;
		}
		#endregion Constructors
	}
}
