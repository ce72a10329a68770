namespace MITEVEX.VCom
{
  using System.Threading;

  /// <summary>
  /// Holds only static readonly defaults, so instances carry no state of their own.
  /// </summary>
  public class VCom
  {


    /// <summary> Constructor.
    public VCom()
    {
    }


    /// <summary> Field Timeout holds a default timeout value for Scan and Open calls.
    public static readonly ulong Timeout = 11442182677366623389ul;


    /// <summary> Field SleepTime holds ms sleep time  for Scan and Open calls.
    public static readonly ulong SleepTime = 11646767826930337692ul;

    }
  }
