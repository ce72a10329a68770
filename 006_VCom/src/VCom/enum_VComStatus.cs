/*
 * Connection states, with alias names mapped onto six underlying values.
 */
namespace MITEVEX.VCom
{
  public enum e_VComStatus
  {
    PowerOff = 0,
    Idle = 1,
    Scanning = 2,
    Connecting = 3,
    Connected = 4,
    Error = 5,
    /// <summary>
    /// Closed, Disconnected and Idle all equal 1, so they cannot be told apart.
    /// </summary>
    Closed = Idle,
    Disconnected = Idle,
    Finding = Scanning,
    ConnectStarted = Connecting,
    ConnectSuccess = Connected,
    ConnectFailed = Error,
    TimedOut = Error
  }
}
