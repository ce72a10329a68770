using DataStructs;

namespace EllaLio.Core.PM {
  public static class BumpExtensions {
    ///<summary>
    /// Check if this measure has never been done or the measure result is Error
    ///</summary>
    public static bool Missing(this SENSOR_BUMPTEST bump) {
      // A timestamp that is not valid or a last status other than OK counts as missing.
      if (!bump.rtcLastOk.RtcIsValid()) {
        return true;
      }
      if (bump.statusLast != e_MEASURE_STATUS.BUMP_STATUS_OK) {
        return true;
      }
      return false;
    }
  }
}
