namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents an alarm that responds to changes in fan speed.
    /// </summary>
    public interface IKtMPxiChassisFanCollectionAlarm
    {
        /// <summary>
        /// Clears the alarm.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets or sets a value specifying whether the alarm is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the minimum RPM (revolutions per minute) value.
        /// </summary>
        int MinRPM { get; set; }

        /// <summary>
        /// Gets a value specifying if the alarm has occurred.
        /// </summary>
        bool Occurred { get; }

        /// <summary>
        /// Configures the alarm.
        /// </summary>
        /// <param name="enabled">The value (true or false) that enables or disables the alarm.</param>
        /// <param name="minRPM">The minimum RPM (revolutions per minute) value.</param>
        void Configure(bool enabled, int minRPM);
    }
}
