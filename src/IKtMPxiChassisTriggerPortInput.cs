namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents the routing of a trigger port used as an input.
    /// </summary>
    public interface IKtMPxiChassisTriggerPortInput
    {
        /// <summary>
        /// Gets or sets the PXI trigger lines the input drives on the first destination segment.
        /// </summary>
        Trigger Destination { get; set; }

        /// <summary>
        /// Gets or sets the PXI trigger lines the input drives on the second destination segment.
        /// </summary>
        Trigger Destination2 { get; set; }
    }
}
