/*
 * Lays rows along a time axis from StartValue to EndValue, split into cells of equal duration,
 * with a header above, side buttons and a draggable splitter to the left, and two scrollbars. All
 * geometry is cached in fields: the row and side-button regions, row and button bounds, header
 * bounds and splitter bounds. The Calculate and Reset methods recompute these when size,
 * resolution, range, cell width, splitter or rows change, regions before the layouts that read
 * them. Scrolling shifts the cached bounds, and OnPaint hands the drawing to Rendering. Mouse
 * handlers record press, move and release points to select rows, cells and bars, drag the splitter
 * and raise the selection and bar events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms;
using Scheduling;

namespace Scheduling.Controls
{
	[ToolboxBitmap(typeof(ScheduleBox),"ScheduleBox.ico"),
	ToolboxItem(true),
	Designer(typeof(ScheduleBoxDesigner))]
	public partial class ScheduleBox : System.Windows.Forms.Control
	{
		internal Color _TopSelectionColor = SystemColors.Highlight;
		internal RowCollection _Rows = null;
		internal Rendering _Renderer = null;
		internal Row _SelectedRow = null;
		/// <summary>
		/// Rows stack downward from y 50 in steps of the row height; the row area starts at x 132
		/// and moves when the splitter is dragged.
		/// </summary>
		internal int _RowHeight = 20;
		internal int _RowTopStart = 50;
		internal int _RowsLeftStart = 2+130;
		internal HScrollBar hScrollBar;
		internal VScrollBar vScrollBar;
		/// <summary>
		/// The press point is hit-tested later by SetSelectedRow, SetSelectedTimeLine, OnClick and
		/// OnDoubleClick, and press and release are turned into cells on mouse-up. _MouseLocX/Y
		/// hold the last pointer position, from which splitter drags take their distance.
		/// </summary>
		internal int _MouseDownLocX = 0;
		internal int _MouseDownLocY = 0;
		internal int _MouseUpLocX = 0;
		internal int _MouseUpLocY = 0;
		internal int _MouseLocX = 0;
		internal int _MouseLocY = 0;
		internal int _CellWidth = 25;
		internal int _SplitterWidth = 7;
		internal int _TopSelectionHeight = 7;		
		/// <summary>
		/// An area where the rows will be drawn
		/// </summary>
		internal Rectangle _RowRegion;
		internal Rectangle _SideButtonRegion;
		internal bool _IsSelectingCells = false;
		internal bool _IsMovingSplitter = false;
		internal DateTime _StartValue;
		internal DateTime _EndValue;
		internal HeaderTimeLine _HeaderTimeLine;
		/// <summary>
		/// _ScrollUnits is the number of cells between _StartValue and _EndValue, each lasting
		/// _ValuePerCell; both are set by CalculateScrollUnits.
		/// </summary>
		internal int _ScrollUnits;
		internal HourResolution _HourResolution;
		internal TimeSpan _ValuePerCell;
		internal TimeLineCollection _TimeLines;
		internal TimeLine _SelectedTimeLine = null;
		/// <summary>
		/// When false, a press on an existing time bar selects that bar instead of starting a cell
		/// selection.
		/// </summary>
		internal bool _AllowOverlapping = false;
		internal bool _ShowTimeLineSelection = false;
		internal bool _IsOverLapping = false;
		internal Rectangle _SplitterBounds;

		/// <summary>
		/// Init runs before InitializeComponent creates the scrollbars, so it calls only
		/// calculations that do not read hScrollBar or vScrollBar. InitEvents comes last because it
		/// attaches handlers to those scrollbars.
		/// </summary>
		public ScheduleBox()
		{
			// This call is required by the Windows.Forms Designer.
			Init();
			InitializeComponent();
			InitEvents();
			foreach(string name in this.GetType().Assembly.GetManifestResourceNames())
				System.Console.WriteLine(name);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)			
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer code
		#region Component Designer generated code
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// hScrollBar
			// 
			this.hScrollBar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.hScrollBar.Location = new System.Drawing.Point(0, 304);
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Size = new System.Drawing.Size(384, 16);
			this.hScrollBar.TabIndex = 1;
			// 
			// vScrollBar
			// 
			this.vScrollBar.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			this.vScrollBar.Location = new System.Drawing.Point(384, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(16, 304);
			this.vScrollBar.TabIndex = 2;
			this.Controls.Add(vScrollBar);
			this.Controls.Add(hScrollBar);			
			this.Name = "ScheduleBox";
			this.Size = new System.Drawing.Size(400, 320);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
		/// <summary>
		/// Layers are painted back to front, so later ones cover earlier ones: header and top
		/// selection unclipped, then rows, visible bars and the cell selection, then side buttons,
		/// then the splitter.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			_Renderer.PaintHeaderTimeLine(e.Graphics, _HeaderTimeLine);
			//If design mode the selectionservice takes care of drawing the handles
			//on the toolstrip, so we do not have to draw our own.
			if(!DesignMode)
				_Renderer.PaintTopSelection(e.Graphics, this);
			
			// Scrolled rows can lie partly above or left of the row region; the clip keeps those
			// parts from covering the header and side buttons.
			e.Graphics.SetClip(this._RowRegion);
			foreach(Row row in this.Rows)			
				this._Renderer.PaintRow(e.Graphics, row);			
			
			foreach(TimeLine timeline in this._TimeLines)
			{
				if(timeline._Visible)
					_Renderer.PaintTimeLine(e.Graphics, timeline);
			}
			
			_Renderer.PaintSelection(e.Graphics, this);
			
			//paint the sidebuttons			
			foreach(Row row in this.Rows)
				_Renderer.PaintSideButton(e.Graphics, row._MyButton, _SideButtonRegion);			

			// Paint Splitter
			if(Rows.Count != 0)
			{
				// The clip starts at the splitter's X and the unscrolled row top, so the splitter
				// is cut off where vertical scrolling moves it above the rows.
				e.Graphics.SetClip(new Rectangle(this._SplitterBounds.X, _RowTopStart,
					_RowRegion.Width, _RowRegion.Height));
				_Renderer.PaintSplitter(e.Graphics, this);
			} 
		}

		/// <summary>
		/// Turns on double buffering with all painting in WM_PAINT, then sets a 45-day range from
		/// today at HourResolution.Hours12. CalculateScrollUnits must run before
		/// CalculateHeaderTimeLineLayout, whose width is _ScrollUnits times _CellWidth. _RowRegion
		/// stays empty until the first resize.
		/// </summary>
		private void Init()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);			
			base.BackColor = Color.WhiteSmoke;
			this._Rows = new RowCollection(this);
			this._Renderer = new Rendering();

			this._StartValue = DateTime.Today;
			_EndValue = _StartValue.AddDays(45);
			this._HourResolution = HourResolution.Hours12;
	
			this._HeaderTimeLine = new HeaderTimeLine(this);
			this._TimeLines = new TimeLineCollection(this);
			CalculateScrollUnits();
			CalculateHeaderTimeLineLayout();
			this.CalculateSplitterBounds();
		}
	
		private void InitEvents()
		{
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);			
			this.MouseDown += new MouseEventHandler(this.ScheduleBox_MouseDown);
			this.MouseMove += new MouseEventHandler(this.ScheduleBox_MouseMove);
			this.MouseUp += new MouseEventHandler(this.ScheduleBox_MouseUp);
		}

		/// <summary>
		/// selRow stays null when the designer's primary selection is not one of the rows; the
		/// control repaints only when the selected row changes.
		/// </summary>
		internal void OnSelectionChanged()
		{
			Row selRow = null;
			ISelectionService svc = (ISelectionService)this.GetService(typeof(ISelectionService));
			foreach(Row row in Rows)
			{
				if(svc.PrimarySelection == row)
				{
					selRow = row;
					break;
				}
			}
			if(_SelectedRow != selRow)
			{
				this._SelectedRow = selRow;
				this.Invalidate(DisplayRectangle);
			}
		}

		/// <summary>
		/// In design mode a press on a row makes it the designer's selection. base.OnMouseDown then
		/// raises MouseDown, so ScheduleBox_MouseDown still runs for every press.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(this.DesignMode)
			{
				foreach(Row row in Rows)
				{
					if(row._Bounds.Contains(e.X,e.Y))
					{
						ISelectionService svc = (ISelectionService)this.GetService(typeof(ISelectionService));
						ArrayList a = new ArrayList();
						a.Add(row);
						svc.SetSelectedComponents(a);
						break;
					}
				}
			}			
			
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Reads _RowRegion.X, so CalculateRowRegion must run first. With the region at x 132 in a
		/// 320-pixel-high control, the strip is 125 wide and 320 - 50 - 16 = 254 high.
		/// </summary>
		internal void CalculateSideButtonRegion()
		{
			_SideButtonRegion = new Rectangle(0,this._RowTopStart, this._RowRegion.X - _SplitterWidth,
				this.Height - _RowTopStart - this.hScrollBar.Height);
		}		

		/// <summary>
		/// Example: a 400 by 320 control with 16-pixel scrollbars gives a region at (132, 50) that
		/// is 252 wide and 254 high.
		/// </summary>
		internal void CalculateRowRegion()
		{
			this._RowRegion = new Rectangle(this._RowsLeftStart, this._RowTopStart, this.Width - _RowsLeftStart - this.vScrollBar.Width,
				this.Height - this._RowTopStart - this.hScrollBar.Height);
		}

		/// <summary>
		/// scrollRange is how far the rows reach below the region: 20 rows of 20 pixels in a
		/// 254-high region give 146. A negative range means every row fits, so the bar is disabled
		/// and rows, buttons and splitter return to their unscrolled places.
		/// </summary>
		internal void CalculateVerScrollbar()
		{
			int scrollRange = _Rows.Count * _RowHeight - _RowRegion.Height;					

			if(scrollRange >= 0 & scrollRange != vScrollBar.Maximum)
			{							
				vScrollBar.Enabled = true;				
				vScrollBar.Maximum = scrollRange;
				// LargeChange and SmallChange are set from the range. With 350 and a row height of
				// 20, LargeChange is 350/20*4 = 68 and SmallChange is 350/20*2 = 34.
				vScrollBar.LargeChange = scrollRange/this._RowHeight*4;
				vScrollBar.SmallChange = vScrollBar.Maximum/this._RowHeight*2;
				// User input can move Value only up to Maximum - LargeChange + 1, so adding
				// LargeChange lets the thumb cover the whole range.
				vScrollBar.Maximum = vScrollBar.Maximum+vScrollBar.LargeChange;				
			}
			if(scrollRange < 0)
			{				
				vScrollBar.Enabled = false;
				vScrollBar.Maximum = -1;	
				ResetRowsTop();
				CalculateSideButtonLayout();
				CalculateSplitterBounds();
			}
		}

		internal void CalculateHorScrollbar()
		{
			// Example: 90 cells of 25 pixels in a 252-wide region give a range of 1998,
			// LargeChange 99, SmallChange 49 and a final Maximum of 2097. A range of exactly 0
			// still enables the bar, with LargeChange 0.
			int scrollRange = this._ScrollUnits*_CellWidth - _RowRegion.Width;					

			if(scrollRange >= 0 & scrollRange != hScrollBar.Maximum)
			{							
				hScrollBar.Enabled = true;
				hScrollBar.Maximum = scrollRange;
				hScrollBar.LargeChange = scrollRange/20;
				hScrollBar.SmallChange = hScrollBar.Maximum/40;
				hScrollBar.Maximum = hScrollBar.Maximum+hScrollBar.LargeChange;					
			}
			// When every cell fits, the rows and the header go back to their unscrolled X.
			if(scrollRange < 0)
			{				
				hScrollBar.Enabled = false;
				hScrollBar.Maximum = -1;	
				ResetRowsLeft();
				ResetHeaderTimeLineLeft();
			}
		}

		internal void CalculateTimeLinesLayout()
		{
			foreach(TimeLine timeLine in this.TimeLines)			
				timeLine.CalculateBounds();															
		}

		/// <summary>
		/// Ignores the scroll value, so every row returns to its unscrolled top and full width at
		/// the row region's left edge, and its visibility is updated.
		/// </summary>
		internal void ResetRowsTop()
		{
			int i = 0;
			foreach(Row row in Rows)
			{			
				// Rows are stacked by _RowHeight from _RowTopStart, so each row's top is its index
				// times the row height plus _RowTopStart.
				row._Bounds = new Rectangle( _RowRegion.Left, i + this._RowTopStart,
					this._CellWidth * _ScrollUnits, this._RowHeight);
				i += _RowHeight;					
				SetVisibility(row);
			}			
		}

		/// <summary>
		/// The header spans the left part plus all cells and stops _TopSelectionHeight above the
		/// rows: for 90 cells that is 132 + 90 × 25 = 2382 wide and 43 high. X is set to 0, which
		/// is unscrolled.
		/// </summary>
		internal void CalculateHeaderTimeLineLayout()
		{			
			_HeaderTimeLine.Bounds = new Rectangle(0,0,this._ScrollUnits * this._CellWidth +
									this._RowsLeftStart, this._RowTopStart-this._TopSelectionHeight);
		}

		/// <summary>
		/// Like ResetRowsTop, except that X comes from _RowsLeftStart, which equals _RowRegion.Left
		/// once CalculateRowRegion has run.
		/// </summary>
		internal void CalculateRowLayout()
		{
			//calculate the layout of the rows
			int i = 0;
			foreach(Row row in Rows)
			{			
				row._Bounds = new Rectangle(this._RowsLeftStart, i + this._RowTopStart,
					this._CellWidth * _ScrollUnits, this._RowHeight);
				i += _RowHeight;				
				SetVisibility(row);
			}
			
		}

		/// <summary>
		/// Only X changes, so vertical scrolling is kept.
		/// </summary>
		internal void ResetRowsLeft()
		{
			foreach(Row row in Rows)
			{			
				row._Bounds = new Rectangle(_RowRegion.X, row.Bounds.Y, row.Bounds.Width, row.Bounds.Height);
			}			
		}

		internal void ResetHeaderTimeLineLeft()
		{
			this._HeaderTimeLine.Bounds = new Rectangle(0, 0, _HeaderTimeLine.Bounds.Width, _HeaderTimeLine.Bounds.Height);
		}

		internal void CalculateScrollUnits()
		{
			// Cells per day for each HourResolution value, in the order of the enum.
			int[] cellsPerDay = {1, 2, 24, 48, 96, 144, 240, 288};
			// Example: an entry of 2 gives cells of half a day, and the 45-day default range then
			// holds 90 cells. The division truncates, so a final partial cell is dropped.
			this._ValuePerCell = TimeSpan.FromTicks(TimeSpan.TicksPerDay / cellsPerDay[(int)this._HourResolution]);
			this._ScrollUnits = (int)((this._EndValue - this._StartValue).Ticks / this._ValuePerCell.Ticks);
		}

		internal void CalculateSplitterBounds()
		{
			// The splitter stands left of the rows and is as tall as all rows together.
			this._SplitterBounds = new Rectangle(this.SplitterPosX, this._RowTopStart, this._SplitterWidth,
				this._Rows.Count * this._RowHeight);
		}

		internal void CalculateSideButtonLayout()
		{
			// Each side button stands beside its row, stacked like the rows in ResetRowsTop.
			int i = 0;
			foreach(Row row in Rows)
			{
				// Like ResetRowsTop, this places the buttons without the vertical scroll offset.
				row._MyButton._Bounds = new Rectangle(this._SideButtonRegion.X, i + this._RowTopStart,
					this._SideButtonRegion.Width, this._RowHeight);
				i += _RowHeight;
			}
		}

		internal void SetRowsScrollPositionHor()
		{
			// The rows start where the header's cells start, which moves when the axis is scrolled.
			foreach(Row row in Rows)
				row._Bounds.X = this._HeaderTimeLine.Bounds.X + this._RowsLeftStart;
		}

		internal void ResetTimeLinesTop()
		{
			this.CalculateTimeLinesLayout();
		}

		/// <summary>
		/// Only the visible part of a row counts, so a press in the header or on a side button
		/// never picks a row scrolled beneath it. When no row is hit, the previous selection is
		/// kept.
		/// </summary>
		internal void SetSelectedRow()
		{
			foreach(Row row in Rows)
			{
				if(Rectangle.Intersect(row.Bounds, this._RowRegion).Contains(_MouseDownLocX, _MouseDownLocY))
				{
					this._SelectedRow = row;
					break;
				}
			}
		}

		internal bool InDesignMode()
		{
			return DesignMode;
		}		

		internal void SetVisibilityTimeLines()
		{
			foreach(TimeLine timeLine in _TimeLines)
				timeLine.SetVisibility();		
		}

		private void CheckAllVisibilities()
		{
			foreach(Row row in _Rows)
				SetVisibility(row);			

			foreach(TimeLine timeLine in _TimeLines)
				timeLine.SetVisibility();
		}

		/// <summary>
		/// A row is visible when its top or its bottom lies strictly inside the region. With a
		/// region from 50 to 304, a row scrolled to 40–60 is visible through its bottom, while a
		/// row at 304–324 is not.
		/// </summary>
		internal void SetVisibility(Row row)
		{
			Rectangle r = this._RowRegion;
			if((row.Bounds.Top < r.Bottom && row.Bounds.Top > r.Top)|
						(row.Bounds.Bottom < r.Bottom && row.Bounds.Bottom > r.Top))
				row._Visible = true;
			else
				row._Visible = false;
		}

		/// <summary>
		/// Regions are recomputed first, then the layouts and scrollbars that read them, then
		/// visibility.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			this.CalculateRowRegion();
			this.CalculateRowLayout();
			this.CalculateSideButtonRegion();
			this.CalculateHorScrollbar();
			this.CalculateVerScrollbar();
			this.CheckAllVisibilities();
			base.Invalidate(true);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			this.CalculateRowRegion();
			this.CalculateRowLayout();
			this.CalculateSideButtonRegion();
			this.CalculateHorScrollbar();
			this.CalculateVerScrollbar();
			this.CheckAllVisibilities();
			this.CalculateTimeLinesLayout();		
			// CalculateRowLayout puts the rows back unscrolled, so both scroll positions are laid on
			// again.
			this.vScrollBar_Scroll(this.vScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(this.vScrollBar.Value, 0)));
			this.hScrollBar_Scroll(this.hScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(this.hScrollBar.Value, 0)));
			base.Invalidate(true);
		}

		/// <summary>
		/// Each bar's visible part is grown by 2 pixels on every side, so a press just beside a bar
		/// also counts as a press on it.
		/// </summary>
		private bool OtherTimeLineContainsMouse(int x, int y)
		{
			foreach(TimeLine timeLine in this._TimeLines)
			{
				Rectangle r = Rectangle.Intersect(timeLine._Bounds, this._RowRegion);
				r.Inflate(2,2);
				if(r.Contains(x,y))
					return true;
			}
			return false;
		}

		private void ScheduleBox_MouseDown(object sender, MouseEventArgs e)
		{
			// The press is stored before SetSelectedRow, which hit-tests these fields.
			this._MouseDownLocX = e.X;
			this._MouseDownLocY = e.Y;			
			this._MouseLocX = e.X;
			this._MouseLocY = e.Y;
			
			this.SetSelectedRow();
							
			// A left press inside the selected row starts a cell selection. When overlapping is
			// not allowed, a press on an existing time bar selects that bar instead. Rows and bars
			// are hit only inside the row region, where they are drawn.
			if(this._Rows.SelectedRow != null)
			{
				if(e.Button == MouseButtons.Left)
					if(Rectangle.Intersect(this._Rows.SelectedRow.Bounds, this._RowRegion).Contains(e.X, e.Y))
					{
						_IsSelectingCells = true;								
						if(_AllowOverlapping == false)
							if(OtherTimeLineContainsMouse(e.X,e.Y))
							{
								_IsSelectingCells = false;
								SetSelectedTimeLine();
							}
						this.Invalidate();						
					}								
			}
			// A left press on the splitter starts a drag that ScheduleBox_MouseMove carries out
			// until the button is released.
			if(e.Button == MouseButtons.Left)
				if(this._SplitterBounds.Contains(e.X, e.Y))
				{
					_IsMovingSplitter = true;
					this.Invalidate();
				}
			// A right press on a bar that has a context menu selects that bar and opens the menu
			// at the pointer's X, 5 pixels below the bar; only the first such bar is used.
			if(e.Button == MouseButtons.Right)
			{
				foreach(TimeLine timeLine in this._TimeLines)
				{
					Rectangle r = Rectangle.Intersect(timeLine._Bounds, this._RowRegion);
					if(r.Contains(e.X,e.Y) && null != timeLine._ContextMenu)
					{
						this._TimeLines.SelectedTimeLine = timeLine;
						timeLine._ContextMenu.Show(this,new Point(e.X,timeLine._Bounds.Bottom + 5));
						break;
					}
				}
			}			
		}
		
		private void ScheduleBox_MouseMove(object sender, MouseEventArgs e)
		{
			// The splitter follows the pointer, and everything laid out from it follows the
			// splitter, keeping both scroll positions.
			if(_IsMovingSplitter)
			{
				// Example: a move from x 130 to 140 shifts the rows from 132 to 142 and the
				// splitter to 135. _MouseLocX is updated below, so each move adds only the
				// distance since the previous one.
				this._RowsLeftStart += e.X - this._MouseLocX;
				this.CalculateRowRegion();
				this.CalculateSideButtonRegion();
				this.CalculateSideButtonLayout();
				this.CalculateHeaderTimeLineLayout();
				this.CalculateSplitterBounds();
				this.CalculateHorScrollbar();
				// A scrollbar with nothing to scroll has Maximum -1, which drags its Value to -1 too.
				this.vScrollBar_Scroll(this.vScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(this.vScrollBar.Value, 0)));
				this.hScrollBar_Scroll(this.hScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(this.hScrollBar.Value, 0)));
			}
			this._MouseLocX = e.X;
			this._MouseLocY = e.Y;
			// During a cell selection each move repaints, so PaintSelection follows the pointer.
			if(_IsSelectingCells)
				this.Invalidate();
		}

		private void ScheduleBox_MouseUp(object sender, MouseEventArgs e)
		{
			this._MouseUpLocX = e.X;
			this._MouseUpLocY = e.Y;
			// Any release ends a splitter drag.
			_IsMovingSplitter = false;
			if(_IsSelectingCells)
			{
				_IsSelectingCells = false;
				// The same pixel-to-cell mapping as PaintSelection; the selection runs from the
				// start of the left cell to the end of the right one.
				int cellDownLocX = (this._MouseDownLocX - this._RowsLeftStart - this._HeaderTimeLine.Bounds.X) / this._CellWidth;
				int cellUpLocX = (this._MouseUpLocX - this._RowsLeftStart - this._HeaderTimeLine.Bounds.X) / this._CellWidth;
				// Example: left start 132, header scrolled to -100, cells 25 wide: a press at x
				// 200 gives cell 6 and a release at 150 gives cell 4, so the range runs from 4 to
				// 7 cells after _StartValue.
				this.OnTimeSelectionChanged(
					this._StartValue.AddTicks(Math.Min(cellDownLocX, cellUpLocX) * this._ValuePerCell.Ticks),
					this._StartValue.AddTicks((Math.Max(cellDownLocX, cellUpLocX) + 1) * this._ValuePerCell.Ticks));
			}
			this.Invalidate();
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// At a value of 100 the header sits at x -100 and the rows start at 32, with their
			// hidden part clipped in OnPaint.
			this._HeaderTimeLine.Bounds = new Rectangle(-e.NewValue, 0, this._HeaderTimeLine.Bounds.Width,
				this._HeaderTimeLine.Bounds.Height);
			this.SetRowsScrollPositionHor();
			this.CalculateTimeLinesLayout();
			this.SetVisibilityTimeLines();
			this.Invalidate();
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			int i = 0;
			foreach(Row row in Rows)
			{
				// Rows are re-stacked from the unscrolled top minus the value: at 40 the third
				// row's top is 40 + 50 - 40 = 50. Buttons and the splitter move with them, and the
				// bars are then laid out against the moved rows.
				row._Bounds.Y = i + this._RowTopStart - e.NewValue;
				row._MyButton._Bounds.Y = row._Bounds.Y;
				i += _RowHeight;
			}
			this._SplitterBounds.Y = this._RowTopStart - e.NewValue;
			this.CalculateTimeLinesLayout();
			this.CheckAllVisibilities();
			this.Invalidate();
		}

		internal void SetSelectedTimeLine()
		{
			foreach(TimeLine timeLine in _TimeLines)
			{
				Rectangle r = Rectangle.Intersect(timeLine._Bounds, this._RowRegion);
				if(r.Contains(this._MouseDownLocX, this._MouseDownLocY))
				{
					this._TimeLines.SelectedTimeLine = timeLine;
					return;
				}
			}			
			// A press that hits no bar clears the bar selection.
			this._TimeLines.SelectedTimeLine = null;
		}

		#region Properties
		[DefaultValue(HourResolution.Hours12)]
		public HourResolution HourResolution
		{
			get 
			{
				return _HourResolution;		
			}
			set
			{
				if(this.HourResolution != value)
				{
					// A new resolution changes the cell duration and count, so the whole
					// horizontal layout is rebuilt and scrolling returns to the start.
					_HourResolution = value;																													
					this.CalculateRowRegion();
					this.CalculateScrollUnits();
					this.CalculateRowLayout();
					this.CalculateSideButtonRegion();
					this.CalculateSideButtonLayout();
					this.CalculateHeaderTimeLineLayout();					
					this.CalculateTimeLinesLayout();	
					this.CheckAllVisibilities();
					this.CalculateSplitterBounds();
					// Setting Value raises ValueChanged but not Scroll; the header and rows are
					// already unscrolled by the layout calls above.
					this.hScrollBar.Value = this.hScrollBar.Minimum;
					this.CalculateHorScrollbar();
					base.Invalidate(DisplayRectangle);
				}
			}
		}

		[DefaultValue(typeof(Color), "Highlight")]
		public Color TopSelectionColor
		{
			get{return this._TopSelectionColor;}
			set
			{
				// The top selection is painted only outside design mode, so only then is a repaint
				// needed.
				this._TopSelectionColor = value;
				//only invalidate if needed
				if(DesignMode == false)
					base.Invalidate(DisplayRectangle);
			}
		}

		[DefaultValue(typeof(int),"125")]
		public int SplitterPosX
		{
			// With the defaults this is 132 - 7 = 125; it follows _RowsLeftStart and changes only
			// through splitter drags.
			get{return this._RowsLeftStart - this._SplitterWidth;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RowCollection Rows
		{
			get {return this._Rows;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TimeLineCollection TimeLines
		{
			get{return this._TimeLines;}
		}

		public DateTime StartValue
		{
			get {return this._StartValue;}
			set
			{
				// Equal values throw as well. To move the range past the current EndValue, set
				// EndValue first; to move it earlier, set StartValue first.
				if(value < this.EndValue)
				{
					if(this._StartValue != value)
					{
						this._StartValue = value;						
						this.CalculateScrollUnits();
						this.CalculateRowLayout();
						this.CalculateSideButtonLayout();						
						this.CalculateSplitterBounds();
						this.CalculateTimeLinesLayout();
						this.CalculateRowRegion();
						this.CalculateSideButtonRegion();						
						this.CalculateSideButtonLayout();
						this.CalculateHeaderTimeLineLayout();
						this.CalculateHorScrollbar();
						this.CheckAllVisibilities();
						this.hScrollBar.Value = this.hScrollBar.Minimum;
						base.Invalidate(DisplayRectangle);
					}
				}
				else
					throw(new Exception("the EndValue should be later than the StartValue"));
			}
		}
		public DateTime EndValue
		{
			get {return this._EndValue;}
			set
			{
				if(value > this.StartValue)
				{
					if(this._EndValue != value)
					{
						this._EndValue = value;						
						this.CalculateScrollUnits();						
						this.CalculateRowLayout();	
						this.CalculateSideButtonLayout();
						this.CalculateSplitterBounds();
						this.CalculateTimeLinesLayout();
						this.CalculateRowRegion();
						this.CalculateSideButtonRegion();						
						this.CalculateSideButtonLayout();
						this.CalculateHeaderTimeLineLayout();
						this.CalculateHorScrollbar();
						this.CheckAllVisibilities();
						this.hScrollBar.Value = this.hScrollBar.Minimum;
						base.Invalidate(DisplayRectangle);
					}
				}
				else
					throw(new Exception("the EndValue should be later than the StartValue"));
			}
		}
		public int CellWidth
		{
			get	{return this._CellWidth;}
			set
			{
				if(this._CellWidth != value)
				{
					// A new width changes the row and header widths and the scroll range, so those
					// are recomputed and scrolling returns to the start.
					this._CellWidth = value;
					this.CalculateRowRegion();
					this.CalculateScrollUnits();					
					this.CalculateRowLayout();
					this.CalculateHeaderTimeLineLayout();
					this.hScrollBar.Value = this.hScrollBar.Minimum;
					this.CalculateHorScrollbar();
					this.CalculateTimeLinesLayout();										
					base.Invalidate(DisplayRectangle);
				}
			}
		}

		public bool ShowTimeLineSelection
		{
			get{return this._ShowTimeLineSelection;}
			set
			{
				if(this._ShowTimeLineSelection != value)
				{
					this._ShowTimeLineSelection = value;
					// Only the row region is repainted.
					base.Invalidate(this._RowRegion);
				}
			}
		}

		#endregion		
		
		#region Events

		public delegate void TimeSelectionChangedEventHandler(object sender, SelectionEventArgs e);
		public event TimeSelectionChangedEventHandler TimeSelectionChanged;
		/// <summary>
		/// Raised on mouse-up with the start of the first selected cell and the end of the last.
		/// </summary>
		public void OnTimeSelectionChanged(DateTime startValue, DateTime endValue)
		{
			if(TimeSelectionChanged != null)
				TimeSelectionChanged.Invoke(this, new SelectionEventArgs(startValue, endValue));
		}
		
		public delegate void TimeLineClickEventHandler (object sender, EventArgs e);
		public event TimeLineClickEventHandler TimeLineClick;
		/// <summary>
		/// The bar, not the control, is passed as sender.
		/// </summary>
		public void OnTimeLineClick(TimeLine sender, EventArgs e)
		{
			if(TimeLineClick != null)
				TimeLineClick(sender, e);
		}
		
		public delegate void TimeLineDoubleClickEventHandler(object sender, EventArgs e);
		public event TimeLineDoubleClickEventHandler TimeLineDoubleClick;
		public void OnTimeLineDoubleClick(TimeLine sender, EventArgs e)
		{
			if(TimeLineDoubleClick != null)
				TimeLineDoubleClick(sender, e);
		}				
		#endregion

		protected override void OnClick(EventArgs e)
		{
			// The hit test uses the press point. When a bar is hit, only TimeLineClick is raised
			// and the base Click event is not.
			foreach(TimeLine timeLine in _TimeLines)
			{
				Rectangle r = Rectangle.Intersect(timeLine._Bounds, this._RowRegion);
				if(r.Contains(this._MouseDownLocX, this._MouseDownLocY))
				{
					OnTimeLineClick(timeLine, new EventArgs());
					return;
				}
			}						
			base.OnClick (e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			// Same test as OnClick; a hit raises TimeLineDoubleClick in place of DoubleClick.
			foreach(TimeLine timeLine in _TimeLines)
			{
				Rectangle r = Rectangle.Intersect(timeLine._Bounds, this._RowRegion);
				if(r.Contains(this._MouseDownLocX, this._MouseDownLocY))
				{
					OnTimeLineDoubleClick(timeLine, new EventArgs());
					return;
				}
			}						
			base.OnDoubleClick (e);
		}
	}
}
