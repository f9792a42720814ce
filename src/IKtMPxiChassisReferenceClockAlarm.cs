namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the reference clock alarm.
    /// </summary>
    public interface IKtMPxiChassisReferenceClockAlarm
    {
        /// <summary>
        /// Gets or sets a value that specifies whether the alarm is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets a value that specifies whether the alarm has occured.
        /// </summary>
        bool Occurred { get; }

        /// <summary>
        /// Clears the alarm.
        /// </summary>
        void Clear();
    }
}
