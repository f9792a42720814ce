namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the PXIe chassis service.
    /// </summary>
    public interface IKtMPxiChassisService
    {
        /// <summary>
        /// Gets the chassis service resource.
        /// </summary>
        IKtMPxiChassisServiceResource Resource { get; }
    }
}
