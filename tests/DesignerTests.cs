/*
 * Hosts a ScheduleBox on a WinForms DesignSurface and checks what its designer and type converter
 * give at design time. The constructor loads a Form root and creates the box through the designer
 * host, so the box gets a site and a ScheduleBoxDesigner. Each test then works through that
 * designer. Its first verb adds rows as components, and destroying components keeps Rows in step.
 * Its protected hit test is reached by reflection. The Row converter and the toolbox bitmap are
 * checked too. Dispose tears down the surface that the constructor built for the test.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Scheduling.Controls;
using Xunit;

namespace Scheduling.Tests
{
	/// <summary>ScheduleBoxDesigner on a design surface, RowConverter and the toolbox bitmap.</summary>
	public class DesignerTests : IDisposable
	{
		DesignSurface surface = new DesignSurface();
		IDesignerHost host;
		ScheduleBox box;
		ScheduleBoxDesigner designer;

		public DesignerTests()
		{
			// BeginLoad must come first, because the host service and RootComponent only exist
			// once the surface has loaded its root Form.
			this.surface.BeginLoad(typeof(Form));
			this.host = (IDesignerHost)this.surface.GetService(typeof(IDesignerHost));
			// CreateComponent sites the box in the host's container, which is what lets
			// GetDesigner below return its designer.
			this.box = (ScheduleBox)this.host.CreateComponent(typeof(ScheduleBox));
			((Form)this.host.RootComponent).Controls.Add(this.box);
			this.designer = (ScheduleBoxDesigner)this.host.GetDesigner(this.box);
		}

		public void Dispose()
		{
			this.surface.Dispose();
		}

		/// <summary>
		/// Invokes the designer's first verb, checked to be Add Row. It returns the last row, so it
		/// relies on the verb appending the row.
		/// </summary>
		Row AddRowVerb()
		{
			DesignerVerb verb = this.designer.Verbs[0];
			Assert.Equal("&Add Row", verb.Text);
			verb.Invoke();
			return this.box.Rows[this.box.Rows.Count - 1];
		}

		[Fact]
		public void AddRowVerbAddsARowComponentAndDeletionsRemoveRows()
		{
			Row first = this.AddRowVerb();
			Row second = this.AddRowVerb();
			Assert.Equal(2, this.box.Rows.Count);
			Assert.Contains(first, this.host.Container.Components.Cast<object>());
			Assert.Same(this.box.Rows, this.designer.AssociatedComponents);

			// Destroying a row component must also take it out of box.Rows.
			this.host.DestroyComponent(first);
			Assert.Single(this.box.Rows);
			Assert.Same(second, this.box.Rows[0]);

			// Destroying the box itself empties its Rows and removes the remaining row component
			// from the container.
			this.host.DestroyComponent(this.box);
			Assert.Empty(this.box.Rows);
			Assert.DoesNotContain(second, this.host.Container.Components.Cast<object>());
		}

		[Fact]
		public void HitTestIsTrueOnlyOverARow()
		{
			Row row = this.AddRowVerb();
			// GetHitTest is not public, hence the reflection. It takes screen points, so both
			// points go through PointToScreen, and y 10 lies in the header above the first row.
			MethodInfo hitTest = typeof(ScheduleBoxDesigner).GetMethod("GetHitTest", BindingFlags.NonPublic | BindingFlags.Instance);
			Point overRow = this.box.PointToScreen(new Point(row.Bounds.X + 10, row.Bounds.Y + 10));
			Point overHeader = this.box.PointToScreen(new Point(row.Bounds.X + 10, 10));
			Assert.True((bool)hitTest.Invoke(this.designer, new object[] { overRow }));
			Assert.False((bool)hitTest.Invoke(this.designer, new object[] { overHeader }));
		}

		[Fact]
		public void RowConverterDescribesANewRowAndTheToolboxBitmapLoads()
		{
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(Row));
			Assert.True(converter.CanConvertTo(typeof(InstanceDescriptor)));
			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(new Row("x"), typeof(InstanceDescriptor));
			// An incomplete descriptor means the Row is only constructed by it. Invoking it still
			// gives a row with the default LemonChiffon back colour.
			Assert.False(descriptor.IsComplete);
			Row made = Assert.IsType<Row>(descriptor.Invoke());
			Assert.Equal(Color.LemonChiffon, made.BackColor);

			ToolboxBitmapAttribute attribute = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(typeof(ScheduleBox))[typeof(ToolboxBitmapAttribute)];
			Image image = attribute.GetImage(typeof(ScheduleBox));
			Assert.NotNull(image);
			Assert.Equal(new Size(16, 16), image.Size);
		}
	}
}
