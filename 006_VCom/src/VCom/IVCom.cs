/*
 * Contract for a byte-oriented device link. Discovery and connection start with millisecond
 * timeouts, and status changes, found devices and received bytes reach the caller through settable
 * callback properties.
 */
namespace MITEVEX.VCom
{
  /// <summary> Defines a Virtual COM interface.
  public interface IVCom
  {

    e_VComLayer Layer
    {
      get;
    }

    e_VComStatus Status
    {
      get;
    }

    byte Errors
    {
      get;
    }

    /// <summary>
    /// Assigning this property replaces any earlier handler instead of adding one.
    /// </summary>
    System.Action<e_VComStatus> StatusChanged
    {
      get;
      set;
    }

    int ConnectStart(string deviceName, int scanTimeoutMs, int connectTimeoutMs);

    void Disconnect();

    bool IsOpen
    {
      get;
    }

    string CurrentDevice
    {
      get;
    }

    System.Action<string, string> DeviceFound
    {
      get;
      set;
    }

    int FindDevicesStart(int timeoutMs);

    void FindDevicesStop();

    void Write(byte[] command);

    void ClearBuffer();

    System.Action<byte[]> DataReceived
    {
      get;
      set;
    }

  }
}
