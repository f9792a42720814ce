namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// A collection of temperature sensors.
    /// </summary>
    public interface IKtMPxiChassisTemperatureSensorCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisTemperatureSensor>
    {
        /// <summary>
        /// Gets an instance of the Alarm capability.
        /// </summary>
        IKtMPxiChassisTemperatureSensorCollectionAlarm Alarm { get; }
    }
}
