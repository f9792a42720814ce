namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents an alarm that responds to a voltage rail leaving its limits.
    /// </summary>
    public interface IKtMPxiChassisVoltageRailAlarm
    {
        /// <summary>
        /// Clears the alarm.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets a value specifying if the alarm has occurred.
        /// </summary>
        bool Occurred { get; }

        /// <summary>
        /// Gets or sets a value specifying whether the alarm is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Configures the alarm.
        /// </summary>
        /// <param name="enabled">The value (true or false) that enables or disables the alarm.</param>
        /// <param name="lowerLimit">The lower voltage limit.</param>
        /// <param name="upperLevel">The upper voltage limit.</param>
        void Configure(bool enabled, double lowerLimit, double upperLevel);

        /// <summary>
        /// Gets or sets the lower voltage limit.
        /// </summary>
        double LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets the upper voltage limit.
        /// </summary>
        double UpperLimit { get; set; }
    }
}
