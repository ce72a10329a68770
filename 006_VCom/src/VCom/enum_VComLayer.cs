/*
 * Transport kinds stored in one byte; no member is zero, so a default value names no layer.
 */
namespace MITEVEX.VCom
{
  public enum e_VComLayer : byte
  {
    Usb = (byte)1,
    Ble = (byte)2,
    SerialPort = (byte)3,
    DeviceSpecific = (byte)4
  }
}
