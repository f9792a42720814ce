using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a fan.
    /// </summary>
    public interface IKtMPxiChassisFan : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets the revolutions per minute(RPM).
        /// </summary>
        int RPM { get; }
    }
}
