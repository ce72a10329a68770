/*
 * Options for showing or hiding dates and times, each stored in one byte.
 */
namespace MITEVEX.Lang {
	public enum e_DateFormat : byte {
		DayMonthYear,
		MonthDayYear,
		Hide
	}
	public enum e_TimeFormat : byte {
		Hour24,
		Hour12,
		Hide
	}
}
