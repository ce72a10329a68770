/*
 * Defines log levels as distinct bit flags, so several can be combined with bitwise OR.
 */
namespace MITEVEX.Utility.Core;

public enum e_LogLevel
{
	None = 0,
	Error = 0b1,
	Warning = 0b10,
	Info = 0b100,
	Debug = 0b1000,
	SerialError = 0b10000,
	SerialWarning = 0b100000,
	SerialInfo = 0b1000000,
	SerialDebug = 0b10000000,
	/// <summary>
	/// All sets each of the eight flag bits, giving 255; None is 0, with no flags set.
	/// </summary>
	All = Error | Warning | Info | Debug | SerialError | SerialWarning | SerialInfo | SerialDebug
}
