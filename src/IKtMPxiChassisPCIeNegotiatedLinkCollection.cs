namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// A collection of the system slot's PCIe negotiated links.
    /// </summary>
    public interface IKtMPxiChassisPCIeNegotiatedLinkCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisPCIeNegotiatedLink>
    {
    }
}
