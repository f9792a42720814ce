using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a chassis voltage rail.
    /// </summary>
    public interface IKtMPxiChassisVoltageRail : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets the voltage the rail is expected to have.
        /// </summary>
        double ExpectedVoltage { get; }

        /// <summary>
        /// Gets the measured voltage of the rail.
        /// </summary>
        double Voltage { get; }

        /// <summary>
        /// Gets an instance of the Alarm capability.
        /// </summary>
        IKtMPxiChassisVoltageRailAlarm Alarm { get; }
    }
}
