using System;
using System.Linq;

namespace SettlersEngine
{
    /// <summary>
    /// Used to store link to object from deffirent places (statuses grid).
    /// </summary>
    public interface IIndexedObject
    {
        /// <summary>
        /// Default setter/getter.
        /// </summary>
        int Index { get; set; }
    };
}
