namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// A collection of fans.
    /// </summary>
    public interface IKtMPxiChassisFanCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisFan>
    {
        /// <summary>
        /// Gets an instance of the Alarm capability.
        /// </summary>
        IKtMPxiChassisFanCollectionAlarm Alarm { get; }
    }
}
