using System;

namespace v1
{
    /// <summary>
    /// Enum to reveal tile layer's level
    /// </summary>
    public enum TileLayer
    {
        /// <summary>
        /// Top is 0 and Bottom is 2.
        /// </summary>
        Top,
        Mid,
        Bottom
    }
}
