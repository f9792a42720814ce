namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// A collection of trigger ports.
    /// </summary>
    public interface IKtMPxiChassisTriggerPortCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisTriggerPort>
    {
        /// <summary>
        /// Gets the PXI trigger bus segment the trigger ports are connected to by default.
        /// </summary>
        int ConnectedPXITriggerBusSegment { get; }
    }
}
