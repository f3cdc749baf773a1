namespace Scheduling
{
	/// <summary>
	/// How many time columns each day is divided into.
	/// </summary>
	public enum HourResolution
	{
		/// <summary>
		/// One column for each day
		/// </summary>
		Days1,

		/// <summary>
		/// 2 columns for each day
		/// </summary>
		Hours12,

		/// <summary>
		/// 24 columns for each day
		/// </summary>
		Minutes60,

		/// <summary>
		/// 48 columns for each day
		/// </summary>
		Minutes30,

		/// <summary>
		/// 96 columns for each day
		/// </summary>
		Minutes15,

		/// <summary>
		/// 144 columns for each day; Minutes6 and Minutes5 give 240 and 288
		/// </summary>
		Minutes10,
		Minutes6,
		Minutes5,
	}
}
