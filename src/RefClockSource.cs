namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Specifies the source of the chassis reference clock.
    /// </summary>
    public enum RefClockSource
    {
        /// <summary>
        /// The chassis's internal reference.
        /// </summary>
        Internal = 0,
        /// <summary>
        /// A reference connected to the chassis's external input.
        /// </summary>
        External = 1
    }
}
