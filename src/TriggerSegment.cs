namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Specifies a PXI trigger bus segment of the chassis.
    /// </summary>
    public enum TriggerSegment
    {
        /// <summary>
        /// Bus segment 1.
        /// </summary>
        Segment1 = 1,
        /// <summary>
        /// Bus segment 2.
        /// </summary>
        Segment2 = 2,
        /// <summary>
        /// Bus segment 3.
        /// </summary>
        Segment3 = 3,
        /// <summary>
        /// Bus segment 4.
        /// </summary>
        Segment4 = 4
    }
}
