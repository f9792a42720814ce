namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the routing of a trigger port used as an output.
    /// </summary>
    public interface IKtMPxiChassisTriggerPortOutput
    {
        /// <summary>
        /// Gets or sets the PXI trigger lines, on the segment the port is connected to, that drive the output.
        /// </summary>
        Trigger Source { get; set; }
    }
}
