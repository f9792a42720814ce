namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Specifies a PCIe link speed by its generation number.
    /// </summary>
    public enum PCIeLinkSpeed
    {
        /// <summary>
        /// No link.
        /// </summary>
        None = 0,
        /// <summary>
        /// PCIe generation 1 (2.5 GT/s).
        /// </summary>
        Gen1 = 1,
        /// <summary>
        /// PCIe generation 2 (5 GT/s).
        /// </summary>
        Gen2 = 2,
        /// <summary>
        /// PCIe generation 3 (8 GT/s).
        /// </summary>
        Gen3 = 3
    }
}
