namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Status codes of the chassis.
    /// </summary>
    public enum KtMPxiChassisErrorCodes
    {
        /// <summary>
        /// The call succeeded.
        /// </summary>
        Good = 0
    }
}
