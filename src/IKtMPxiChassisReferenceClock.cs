namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a chassis reference clock.
    /// </summary>
    public interface IKtMPxiChassisReferenceClock
    {
        /// <summary>
        /// Gets or sets the chassis reference clock source.
        /// </summary>
        RefClockSource Source { get; set; }

        /// <summary>
        /// Gets or sets auto synchronization with external clcok source.
        /// </summary>
        bool SourceAuto { get; set; }

        /// <summary>
        /// Gets an instance of the Alarm capability.
        /// </summary>
        IKtMPxiChassisReferenceClockAlarm Alarm { get; }

        /// <summary>
        /// Gets a value that specifies whether the reference clock is phase locked.
        /// </summary>
        bool IsPhaseLocked { get; }
    }
}
