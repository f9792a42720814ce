using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a chassis temperature sensor.
    /// </summary>
    public interface IKtMPxiChassisTemperatureSensor : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets the temperature value.
        /// </summary>
        double Temperature { get; }
    }
}
