using System;

namespace Scheduling
{
	/// <summary>
	/// Carries the start and end times of a selection; both are set only inside the assembly.
	/// </summary>
	public class SelectionEventArgs:EventArgs
	{
		internal DateTime _StartValue;
		/// <summary>
		/// Gets the starting selected value
		/// </summary>
		public DateTime StartValue
		{
			get{return this._StartValue;}
		}
		internal DateTime _EndValue;
		/// <summary>
		/// Gets the ending selected value
		/// </summary>
		public DateTime EndValue
		{
			get{return this._EndValue;}
		}

		/// <summary>
		/// Initializes the instance of the args class
		/// </summary>
		/// <param name="startValue"></param>
		/// <param name="endValue"></param>
		internal SelectionEventArgs(DateTime startValue,DateTime endValue)
		{
			// The order of these assignments does not matter; no check is made that start precedes
			// end.
			this._EndValue=endValue;
			this._StartValue=startValue;
		}
	}
}
