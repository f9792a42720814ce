using Ivi.Driver;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a PCIe negotiated link for a peripheral slot.
    /// </summary>
    public interface IKtMPxiChassisPCIeNegotiatedLink : IIviRepeatedCapabilityIdentification
    {
        /// <summary>
        ///  Gets the PCIe the  speed supported by this peripheral slot.
        /// </summary>
        PCIeLinkSpeed Speed { get; }

        /// <summary>
        /// Gets the PCIe maximum link width for this peripheral slot that specifies 
        /// the number of channels used by the PCIe link.
        /// </summary>
        int Width { get; }
    }
}
