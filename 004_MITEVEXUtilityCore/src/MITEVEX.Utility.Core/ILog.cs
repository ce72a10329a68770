/*
 * Declares a single-method sink that takes any object as a log message.
 */
namespace MITEVEX.Utility.Core;

public interface ILog
{
	void Write(object message);
}
