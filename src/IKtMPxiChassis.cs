using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the KtMPxiChassis instrument driver.
    /// </summary>
    public interface IKtMPxiChassis
    {
        /// <summary>
        /// Gets an instance of the System capability.
        /// </summary>
        IKtMPxiChassisSystem System { get; }

        /// <summary>
        /// Gets an instance of the System slot capability.
        /// </summary>
        IKtMPxiChassisSystemSlot SystemSlot { get; }

        /// <summary>
        /// Gets the TemperatureSensors collection.
        /// </summary>
        IKtMPxiChassisTemperatureSensorCollection TemperatureSensors { get; }

        /// <summary>
        /// Gets the VoltageRails collection.
        /// </summary>
        IKtMPxiChassisVoltageRailCollection VoltageRails { get; }

        /// <summary>
        /// Gets an instance of the ReferenceClock capability.
        /// </summary>
        IKtMPxiChassisReferenceClock ReferenceClock { get; }

        /// <summary>
        /// Gets the FanTrays collection.
        /// </summary>
        IKtMPxiChassisFanTrayCollection FanTrays { get; }

        /// <summary>
        /// Gets an instance of the ExternalSignals capability.
        /// </summary>
        IKtMPxiChassisExternalSignals ExternalSignals { get; }

        /// <summary>
        /// Gets an instance of the Service capability.
        /// </summary>
        IKtMPxiChassisService Service { get; }

        /// <summary>
        /// Gets the PeripheralSlots collection.
        /// </summary>
        IKtMPxiChassisPeripheralSlotCollection PeripheralSlots { get; }
    }
}
