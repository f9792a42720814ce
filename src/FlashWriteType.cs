namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Specifies Flash write mode.
    /// </summary>
    public enum FlashWriteType
    {
        /// <summary>
        /// Denotes Flash mode 1.
        /// </summary>
        Mode1 = 1,
        /// <summary>
        /// Denotes Flash mode 2.
        /// </summary>
        Mode2 = 2,
        /// <summary>
        /// Denotes Flash mode 3.
        /// </summary>
        Mode3 = 3,
        /// <summary>
        /// Denotes Flash mode 4.
        /// </summary>
        Mode4 = 4,
        /// <summary>
        /// Denotes Flash mode 5.
        /// </summary>
        Mode5 = 5
    }
   
}
