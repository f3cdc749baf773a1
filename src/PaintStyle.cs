/*
 * Selects the style a timeline is painted in; timelines default to Gradient.
 */
namespace Scheduling
{
	public enum PaintStyle
	{
		Gradient,Flat
	}
}
