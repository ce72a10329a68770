namespace MITEVEX.VCom
{
  /// <summary> Defines an IVComFactory interface.
  public interface IVComFactory
  {
    /// <summary>
    /// Any byte casts to e_VComLayer, so layer may match no named member.
    /// </summary>
    IVCom GetVCom(e_VComLayer layer);
  }
}
