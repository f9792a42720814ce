namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Provides methods for accessing signals available on the PXIe chassis external interface.
    /// </summary>
    public interface IKtMPxiChassisExternalSignals
    {
        /// <summary>
        /// Gets or sets a value that indicates the state of the 100 MHz clock output.
        /// </summary>
        bool ClockOutputEnabled { get; set; }

        /// <summary>
        /// Gets the TriggerPorts collection.
        /// </summary>
        IKtMPxiChassisTriggerPortCollection TriggerPorts { get; }
    }
}
