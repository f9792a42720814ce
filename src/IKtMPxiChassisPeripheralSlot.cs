using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a peripheral slot.
    /// </summary>
    public interface IKtMPxiChassisPeripheralSlot : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        /// Gets the PCIe speed supported by this peripheral slot as specified in the CompressedPCI Express Specification.
        /// </summary>
        PCIeLinkSpeed PCIeMaximumLinkSpeed { get; }

        /// <summary>
        /// Gets the PCIe maximum link width for this peripheral slot as determined by the hardware design.
        /// </summary>
        int PCIeMaximumLinkWidth { get; }

        /// <summary>
        /// Gets the PCIe negotiated speed for this peripheral slot.
        /// </summary>
        PCIeLinkSpeed PCIeNegotiatedLinkSpeed { get; }

        /// <summary>
        /// Gets the PCIe negotiated link width for this peripheral slot.
        /// </summary>
        int PCIeNegotiatedLinkWidth { get; }
    }
}
