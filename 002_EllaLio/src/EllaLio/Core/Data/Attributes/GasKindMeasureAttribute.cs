using System;

namespace EllaLio.Core.Data.Attributes
{
    /// <summary>
    /// Represents a Gas Kind specification compatible for Gas Measure.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class GasKindMeasureAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public GasKindMeasureAttribute()
        {
        }
    }
}
