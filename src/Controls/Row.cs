/*
 * Holds the text, colors and tag of one row of a ScheduleBox. Each setter stores its value and,
 * once the row belongs to a control, repaints only the row's bounds. The parent, bounds, side
 * button and visibility are set by ScheduleBox and RowCollection. RowConverter lets the designer
 * write a row as a parameterless constructor call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Scheduling.Controls
{
	[
	ToolboxItem(false),
	DesignTimeVisible(false), 
	TypeConverter(typeof(Scheduling.RowConverter))
	]
	public partial class Row : System.ComponentModel.Component
	{
		/// <summary>
		/// Null until RowCollection adds the row; while null, the setters only store their value.
		/// </summary>
		internal ScheduleBox _Parent;
		internal Color _BackColor;
		internal Color _BorderColor;
		internal Color _SelectionColor;
		/// <summary>
		/// Written by the ScheduleBox layout and scroll methods; the setters repaint just this
		/// area.
		/// </summary>
		internal Rectangle _Bounds;
		internal SideButton _MyButton;		
		/// <summary>
		/// Set by ScheduleBox.SetVisibility from where the row lies against the row region.
		/// </summary>
		internal bool _Visible; 
		internal string _Text;
		internal object _Tag;				

		[Browsable(false)]
		public object Tag
		{
			get{return this._Tag;}
			set{this._Tag = value;}
		}

		[Browsable(false)]
		public Rectangle Bounds
		{
			get{return this._Bounds;}
		}

		[DefaultValue(typeof(Color), "LemonChiffon"),Category("Appearance")]
		public Color BackColor
		{
			get{return _BackColor;}
			set
			{
				// Only a real change repaints, so assigning the same color causes no redraw.
				if(this.BackColor != value)
				{
					this._BackColor = value;					
					if(this._Parent != null)					
						this._Parent.Invalidate(this._Bounds);
					
				}
			}
		}

		[Browsable(false)]
		public SideButton MyButton
		{
			get	{ return _MyButton;}
		}

		[DefaultValue(typeof(Color), "HighLight"),Category("Appearance")]
		public Color SelectionColor
		{
			get{return _SelectionColor;}
			set
			{
				if(this._SelectionColor != value)
				{
					this._SelectionColor = value;
					if(this._Parent != null)
						this._Parent.Invalidate(this._Bounds);
				}
			}
		}

		[DefaultValue("")]
		public string Text
		{
			get	{return this._Text;}
			set
			{
				if(this._Text != value)
				{
					this._Text = value;
					if(_Parent != null)
						_Parent.Invalidate(this._Bounds);
				}
			}
		}

		[DefaultValue(typeof(Color), "Khaki"),Category("Appearance")]
		public Color BorderColor		
		{
			get{return this._BorderColor;}
			set
			{
				if(this.BorderColor != value)
				{
					this._BorderColor = value;										
					if(this._Parent != null)
						this._Parent.Invalidate(_Bounds);
				}
			}
		}
		
		public Row()
		{
			this._BackColor = Color.LemonChiffon;
			this._BorderColor = Color.Khaki;
			this._SelectionColor = SystemColors.Highlight;
			this._Text = "";
		}

		/// <summary>
		/// this() sets the default colors first; the Text setter then only stores the text, since
		/// no parent is attached yet.
		/// </summary>
		public Row(string rowText) : this()
		{	
			this.Text = rowText;
		}
	}
}

namespace Scheduling
{
	public class RowConverter: TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{			
			if (destType == typeof(InstanceDescriptor))				
				return true;

			return base.CanConvertTo (context, destType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,						
			object value, Type destType)
		{				
			// The designer writes new Row(); isComplete is false, so the row's properties are
			// serialized as separate statements.
			if(destType == typeof(InstanceDescriptor))
			{
				ConstructorInfo ci = typeof(Controls.Row).GetConstructor(new Type[]{});
				return new InstanceDescriptor(ci, null, false);
			}

			return base.ConvertTo (context, culture, value, destType);
		}					
	}
}
