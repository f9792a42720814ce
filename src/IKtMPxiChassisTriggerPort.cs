using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a trigger port of the chassis.
    /// </summary>
    public interface IKtMPxiChassisTriggerPort : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets or sets whether the port is an input or, as an output, how it drives.
        /// </summary>
        TriggerPortDriveType DriveType { get; set; }

        /// <summary>
        /// Gets the port's input routing.
        /// </summary>
        IKtMPxiChassisTriggerPortInput Input { get; }

        /// <summary>
        /// Gets the port's output routing.
        /// </summary>
        IKtMPxiChassisTriggerPortOutput Output { get; }

        /// <summary>
        /// Gets or sets the PXI trigger bus segment the port is connected to.
        /// </summary>
        TriggerSegment ConnectedBusSegment { get; set; }
    }
}
