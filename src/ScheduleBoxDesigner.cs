using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Scheduling
{
	/// <summary>
	/// Designer for ScheduleBox that keeps its Row components in step with the design surface, so
	/// rows are added, removed and destroyed together with the control.
	/// </summary>
	public class ScheduleBoxDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		private Scheduling.Controls.ScheduleBox MyControl;

		/// <summary>
		/// Hooks selection and removal events; Dispose unhooks the same handlers, so the two
		/// methods must stay paired.
		/// </summary>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// our user control we're working with
			MyControl=(Scheduling.Controls.ScheduleBox)component;

			// get the services we need (the design environment's selection &
			// change services)
			System.ComponentModel.Design.ISelectionService iSelectionService=
				(ISelectionService)GetService(typeof(ISelectionService));
			System.ComponentModel.Design.IComponentChangeService iChangeService=
				(IComponentChangeService)GetService(typeof(IComponentChangeService));

			// add event handlers for selections & removals
			iSelectionService.SelectionChanged+=new EventHandler(OnSelectionChanged);
			iChangeService.ComponentRemoving +=new ComponentEventHandler(OnComponentRemoving);
		}

		// handle selection changes
		private void OnSelectionChanged(object sender, System.EventArgs e)
		{
			MyControl.OnSelectionChanged();
		}
		
		// handle removal of our rows
		private void OnComponentRemoving(object sender, ComponentEventArgs e)
		{
			IComponentChangeService iChangeService=(IComponentChangeService)GetService(typeof(IComponentChangeService));
			// A row deleted on its own is only dropped from the collection, since the host is
			// already destroying it.
			if (e.Component is Scheduling.Controls.Row)
			{
				Scheduling.Controls.Row r=(Scheduling.Controls.Row)e.Component;
				if (MyControl.Rows.Contains(r)==true)
				{
					iChangeService.OnComponentChanging(MyControl,null);
					MyControl.Rows.Remove(r);
					iChangeService.OnComponentChanged(MyControl,null,null,null);
				}
			}
			// When the control itself goes, each row is removed and destroyed by the host so no
			// orphan Row components stay in the designer.
			if (e.Component==MyControl)
			{
				IDesignerHost idh=(IDesignerHost)GetService(typeof(IDesignerHost));
				while (MyControl.Rows.Count>0)
				{
					// Rows are taken from the end so removal never shifts the index of the next
					// one.
					Scheduling.Controls.Row r=MyControl.Rows[MyControl.Rows.Count-1];
					// Changing and Changed bracket each change so undo and serialization see the
					// new Rows list.
					iChangeService.OnComponentChanging(MyControl,null);
					MyControl.Rows.Remove(r);
					idh.DestroyComponent(r);
					iChangeService.OnComponentChanged(MyControl,null,null,null);
				}
			}
		}


		protected override void Dispose(bool disposing)
		{
			// get the services we need (the design environment's selection &
			// change services)
			System.ComponentModel.Design.ISelectionService iSelectionService=
				(ISelectionService)GetService(typeof(ISelectionService));
			System.ComponentModel.Design.IComponentChangeService iChangeService=
				(IComponentChangeService)GetService(typeof(IComponentChangeService));

			// remove event handlers for selections & removals
			iSelectionService.SelectionChanged-=new EventHandler(OnSelectionChanged);
			iChangeService.ComponentRemoving -=new ComponentEventHandler(OnComponentRemoving);

			base.Dispose (disposing);
		}
		/// <summary>
		/// Rows are reported as associated components so copy, paste and delete carry them along
		/// with the control.
		/// </summary>
		public override ICollection AssociatedComponents
		{
			get
			{
				return MyControl.Rows;
			}
		}
		public override System.ComponentModel.Design.DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection dvc=new DesignerVerbCollection();
				dvc.Add(new DesignerVerb("&Add Row",new EventHandler(OnAddRow)));
				return dvc;
			}
		}
		/// <summary>
		/// Creation, collection change and notification run in one transaction so the whole add
		/// undoes as one step.
		/// </summary>
		private void OnAddRow(object sender, System.EventArgs e)
		{
			IDesignerHost idh=(IDesignerHost)GetService(typeof(IDesignerHost));
			DesignerTransaction dt=idh.CreateTransaction("Add Row");
			
			// create our embedded row
			Scheduling.Controls.Row r=
				(Scheduling.Controls.Row)idh.CreateComponent(typeof(Scheduling.Controls.Row));

			IComponentChangeService iChangeService=(IComponentChangeService)GetService(typeof(IComponentChangeService));
			
			// change the list of rows
			iChangeService.OnComponentChanging(MyControl,null);
			MyControl.Rows.Add(r);
			
			// trigger the change notification
			iChangeService.OnComponentChanged(MyControl,null,null,null);
			
			// commit the change
			dt.Commit();
		}
		// if the user has not selected our user control at design time,
		// then we can't see our Add Row submenu item!  let's always
		// override the 'HitTest()' method so when the pointer over our
		// control's client area, we can see the submenu...
		protected override bool GetHitTest(System.Drawing.Point point)
		{
			bool bFound=false;
			// The designer gives screen coordinates; row bounds are in client coordinates.
			point=MyControl.PointToClient(point);
			// Returns true only over a row, so clicks there reach the control at design time;
			// elsewhere the designer keeps the mouse.
			foreach (Scheduling.Controls.Row row in MyControl.Rows)
			{
				if (row._Bounds.Contains(point)==true)
				{
					bFound=true;
					break;
				}
			}
			return bFound;
		}
	}
}
