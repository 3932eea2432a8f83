/*
 * Declares the twelve months, January to December, as an enum nested in CustomDate.
 */
namespace ProbabilityTemporalModifier
{
	public class CustomDate
	{
		public enum MonthEnum
		{
			January,
			February,
			March,
			April,
			May,
			June,
			July,
			August,
			September,
			October,
			November,
			December
		}
	}
}
