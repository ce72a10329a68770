/*
 * Marks enum fields as removable gases and lets callers test a MEAS_TYPE_ENUM value for that mark.
 */
using System;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Data.Analyzer;

namespace EllaLio.Core.Data.Attributes

{
    [AttributeUsage(AttributeTargets.Field)]
    public class GasRemovableAttribute : Attribute
    {
        public GasRemovableAttribute()
        {
        }
    }

    public static class GasExtensions
    {
        public static bool IsGasRemovable(this MEAS_TYPE_ENUM measType)
        {
            Type type = measType.GetType();
            // For an undefined enum value GetName returns null, so the GetField call throws
            // ArgumentNullException.
            string name = Enum.GetName(type, measType);
            return type.GetField(name).IsDefined(typeof(GasRemovableAttribute), false);
        }
    }
}
