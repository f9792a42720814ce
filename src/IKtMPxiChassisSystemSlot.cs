using System.Linq;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the system slot.
    /// </summary>
    public interface IKtMPxiChassisSystemSlot
    {
        /// <summary>
        /// Gets the current PCIe link from the System Slot 
        /// to the Compact PCI Switch as specified in the CompactPCI Express Specification. 
        /// </summary>
        string PCIeLink { get; }

        /// <summary>
        /// Gets the current PCIe link mode for the System Slot 
        /// to Compact PCI Switch connection.
        /// </summary>
        int PCIeLinkMode { get; }

        /// <summary>
        /// Gets IKtMPxiChassisPCIeNegotiatedLinkCollection instance. This enables choosing a PCIe negotiated link.
        /// </summary>
        IKtMPxiChassisPCIeNegotiatedLinkCollection PCIeNegotiatedLinks { get; }
    }
}
