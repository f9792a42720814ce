namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the system capability.
    /// </summary>
    public interface IKtMPxiChassisSystem
    {
        /// <summary>
        /// Gets the serial number of the chassis.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the amount of time since power on.
        /// </summary>
        double Uptime { get; }

        /// <summary>
        /// Gets the self-test error count.
        /// </summary>
        int SelfTestErrorCount { get; }

        /// <summary>
        /// Returns the next entry out of the self-test error queue.
        /// </summary>
        /// <param name="errorCode">The received result.</param>
        void SelfTestErrorQuery(out int errorCode);

        /// <summary>
        /// Returns the next entry out of the self-test error queue.
        /// </summary>
        /// <param name="errorCode">The received result.</param>
        /// <param name="errorMessage">The received result message.</param>
        void SelfTestErrorQuery(out int errorCode, out string errorMessage);

        /// <summary>
        /// Gets information about the installed instrument(s).
        /// </summary>
        /// <returns>
        /// An array containing information about all installed instruments.
        /// </returns>
        string[] GetSupportedInstrumentInformation();

        /// <summary>
        /// Gets the chassis number of this instance of the driver.
        /// </summary>
        int ChassisNumber { get; }

        /// <summary>
        /// Gets or sets a value specifying if identify is enabled.
        /// </summary>
        bool Identify { get; set; }
    }
}
