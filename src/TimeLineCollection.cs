/*
 * Keeps the timeline bars of one ScheduleBox as a typed list and ties each bar to that control.
 * Adding or inserting attaches the bar, places it, gives it a tooltip and selects it. Removing or
 * clearing detaches bars, disposes their tooltips and repaints the row area. The selected bar is
 * stored on the control, and this collection reads and writes it there.
 */
using System;
using System.Collections;
using Scheduling.Controls;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Scheduling
{
	public class TimeLineCollection:CollectionBase
	{
		internal ScheduleBox _Parent;
		public TimeLineCollection( ScheduleBox parent)
		{
			this._Parent=parent;
		}

		public TimeLine this[int index]
		{
			get{return (TimeLine)this.List[index];}
			set{this.List[index]=value;}
		}

		// methods
		public void Insert(int index,TimeLine timeLine)
		{
			this.List.Insert(index,timeLine);
		}
		public int Add(TimeLine timeLine)
		{
			return this.List.Add(timeLine);
		}
		/// <summary>
		/// Add and Insert both attach the bar to the control here
		/// </summary>
		protected override void OnInsertComplete(int index,object value)
		{
			TimeLine timeLine=(TimeLine)value;
			timeLine._Parent=this._Parent;
			// The parent must be set first, since CalculateBounds returns early without one; a bar
			// with no ParentRow keeps its old bounds.
			timeLine.CalculateBounds();
			if (timeLine._ToolTipText!=null)
			{
				if (timeLine._ToolTip!=null)timeLine._ToolTip.Dispose();
				timeLine._ToolTip=new ToolTip();
				timeLine._ToolTip.SetToolTip(timeLine._Parent,timeLine._ToolTipText);
			}
			// Each new bar becomes the selection, and the whole control is repainted rather than
			// just the rows.
			this._Parent._TimeLines.SelectedTimeLine=timeLine;
			this._Parent.Invalidate();
		}

		public int IndexOf(TimeLine timeLine)
		{
			return this.List.IndexOf(timeLine);
		}
		public void CopyTo(TimeLine[] array,int index)
		{
			((ICollection)this).CopyTo(array,index);
		}
		public void Remove(TimeLine timeLine)
		{
			timeLine._Parent=null;
			if (timeLine._ToolTip!=null)timeLine._ToolTip.Dispose();
			this._Parent.Invalidate(this._Parent._RowRegion);
			this.List.Remove(timeLine);
			// The bar is detached and its tooltip disposed before it leaves the list, so the
			// control's SetSelectedTimeLine runs on the shorter list.
			this._Parent.SetSelectedTimeLine();
		}
		/// <summary>
		/// Gets/Sets the timeline which is to be selected
		/// </summary>
		public TimeLine SelectedTimeLine
		{
			get{return this._Parent._SelectedTimeLine;}
			set
			{
				this._Parent._SelectedTimeLine=value;
				this._Parent.Invalidate(this._Parent._RowRegion);
			}
		}

		public bool Contains(TimeLine timeLine)
		{
			return this.List.Contains(timeLine);
		}
		
		protected override void OnClear()
		{
			foreach(TimeLine timeLine in this.List)
			{
				timeLine._Parent=null;
				if (timeLine._ToolTip!=null)timeLine._ToolTip.Dispose();
			}
			base.OnClear ();
			// The list still holds the bars here, so no bar is left to select once it is emptied.
			this.SelectedTimeLine=null;
			this._Parent.Invalidate(this._Parent._RowRegion);
		}
	}
}
