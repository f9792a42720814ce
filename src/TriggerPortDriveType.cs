namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Specifies whether a trigger port is an input or, as an output, how it drives.
    /// </summary>
    public enum TriggerPortDriveType
    {
        /// <summary>
        /// The port is an input.
        /// </summary>
        Input = 0,
        /// <summary>
        /// The port is an output that drives both levels.
        /// </summary>
        PushPull = 1,
        /// <summary>
        /// The port is an output that only pulls low.
        /// </summary>
        OpenDrain = 2
    }
}
