namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the chassis over-temperature alarm.
    /// </summary>
    public interface IKtMPxiChassisTemperatureSensorCollectionAlarm
    {
        /// <summary>
        /// Gets or sets a value specifying whether the alarm is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the maximum temperature above which the alarm occurs.
        /// </summary>
        int MaxTemperature { get; set; }

        /// <summary>
        /// Gets a value specifying if the alarm has occurred.
        /// </summary>
        bool Occurred { get; }

        /// <summary>
        /// Clears the alarm.
        /// </summary>
        void Clear();

        /// <summary>
        /// Configures the alarm.
        /// </summary>
        /// <param name="enabled">The value (true or false) that enables or disables the alarm.</param>
        /// <param name="maxTemperature">The maximum temperature.</param>
        void Configure(bool enabled, int maxTemperature);
    }
}
