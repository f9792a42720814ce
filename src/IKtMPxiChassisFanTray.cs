using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represent a fan tray.
    /// </summary>
    public interface IKtMPxiChassisFanTray : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets an instance of Fans capability.
        /// </summary>
        IKtMPxiChassisFanCollection Fans { get; }
    }
}
