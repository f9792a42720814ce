namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the PXIe chassis service resource.
    /// </summary>
    public interface IKtMPxiChassisServiceResource
    {
        /// <summary>
        /// Gets the chassis service resource flash.
        /// </summary>
        IKtMPxiChassisServiceResourceFlash Flash { get; }
    }
}
