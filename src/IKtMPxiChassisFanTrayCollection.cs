namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a collection of fan tray.
    /// </summary>
    public interface IKtMPxiChassisFanTrayCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisFanTray>
    {
        /// <summary>
        /// Gets an instance of the Control capability.
        /// </summary>
        IKtMPxiChassisFanTrayCollectionControl Control { get; }
    }
}
