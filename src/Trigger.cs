using System;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Specifies PXI trigger lines, one bit each.
    /// </summary>
    [Flags]
    public enum Trigger
    {
        /// <summary>
        /// No trigger line.
        /// </summary>
        None = 0,
        /// <summary>
        /// PXI trigger line 0.
        /// </summary>
        PXITrigger0 = 0x01,
        /// <summary>
        /// PXI trigger line 1.
        /// </summary>
        PXITrigger1 = 0x02,
        /// <summary>
        /// PXI trigger line 2.
        /// </summary>
        PXITrigger2 = 0x04,
        /// <summary>
        /// PXI trigger line 3.
        /// </summary>
        PXITrigger3 = 0x08,
        /// <summary>
        /// PXI trigger line 4.
        /// </summary>
        PXITrigger4 = 0x10,
        /// <summary>
        /// PXI trigger line 5.
        /// </summary>
        PXITrigger5 = 0x20,
        /// <summary>
        /// PXI trigger line 6.
        /// </summary>
        PXITrigger6 = 0x40,
        /// <summary>
        /// PXI trigger line 7.
        /// </summary>
        PXITrigger7 = 0x80
    }
}
