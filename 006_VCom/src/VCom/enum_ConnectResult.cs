namespace MITEVEX.VCom
{
  /// <summary> Return code of IVCom.ConnectStart / FindDevicesStart (0 = success, as LibCommunicationManager expects).
  public enum e_ConnectResult
  {
    Success = 0,
    Unknown = 1
  }
}
