using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Scheduling
{
	public class RowCollection : CollectionBase, System.Collections.ICollection, System.Collections.IEnumerable
	{				
		internal Controls.ScheduleBox _Parent = null;

		internal RowCollection(Controls.ScheduleBox parent){_Parent = parent;}

		public Controls.Row this[int Index]
		{
			get	{ return (Controls.Row) this.List[Index]; }
		}

		public Controls.Row SelectedRow
		{
			get{return _Parent._SelectedRow;}
		}

		public bool Contains(Controls.Row row) 
		{
			return this.List.Contains(row);
		}

		void System.Collections.ICollection.CopyTo(System.Array array, int index) 
		{
			this.InnerList.CopyTo(array, index);
		}

		public void Insert(int index, Controls.Row row)
		{
			this.List.Insert(index, row);
		}

		public int IndexOf(Controls.Row row)
		{
			return this.List.IndexOf(row);
		}

		public void CopyTo(Controls.Row[] array, int index) 
		{
			((System.Collections.ICollection)this).CopyTo(array, index);
		}

		public int Add(Controls.Row row)
		{
			return this.List.Add(row);
		}

		/// <summary>
		/// Adding or inserting a row attaches it to the control and gives it a side button. It
		/// also makes the new row the selected row and recomputes the layout.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			Controls.Row row = (Controls.Row)value;
			row._Parent = this._Parent;
			row._MyButton = new Controls.SideButton(this._Parent);
			row._MyButton._MyRow = row;
			this._Parent._SelectedRow = row;
			this._Parent.CalculateSideButtonLayout();
			this._Parent.CalculateSplitterBounds();
			this._Parent.CalculateVerScrollbar();
			this._Parent.CalculateHorScrollbar();
			this._Parent.ResetRowsTop();
			this._Parent.SetRowsScrollPositionHor();
			// An inserted row moves the rows below it, and their bars with them.
			this._Parent.CalculateTimeLinesLayout();
			this._Parent.Invalidate(_Parent.DisplayRectangle);
		}

		public void Remove(Controls.Row row)
		{
			this.List.Remove(row);
		}	

		/// <summary>
		/// This runs for every removal, Remove and RemoveAt alike, so whichever way a row was
		/// removed it is detached, every time bar on it is removed and the layout is recomputed.
		/// The bars are gathered into a separate list first so the TimeLines collection is not
		/// changed while it is being enumerated.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			Controls.Row row = (Controls.Row)value;
			row._Parent = null;
			
			TimeLineCollection removelist = new TimeLineCollection(_Parent);
			foreach(Controls.TimeLine timeLine in _Parent.TimeLines)
				if(timeLine._ParentRow == row)
					removelist.Add(timeLine);
			foreach(Controls.TimeLine timeLine in removelist)
				_Parent.TimeLines.Remove(timeLine);
			
			this._Parent.CalculateVerScrollbar();
			this._Parent.CalculateHorScrollbar();
			this._Parent.ResetRowsTop();
			this._Parent.SetRowsScrollPositionHor();
			this._Parent.CalculateTimeLinesLayout();
			this._Parent.CalculateSideButtonLayout();
			this._Parent.Invalidate(_Parent.DisplayRectangle);
			base.OnRemoveComplete (index, value);
		}

		protected override void OnClear()
		{	
			// All time bars are cleared before the rows, since they belong to rows.
			this._Parent.TimeLines.Clear();
			base.OnClear ();
		}

		protected override void OnClearComplete()
		{
			this._Parent.CalculateRowRegion();
			this._Parent.ResetRowsTop();
			this._Parent.ResetTimeLinesTop();
			this._Parent.CalculateSideButtonLayout();
			this._Parent.CalculateVerScrollbar();
			this._Parent.CalculateSplitterBounds();
			this._Parent.Invalidate(_Parent.DisplayRectangle);			
		}
	}
}
