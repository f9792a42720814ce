namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a mechanism that controls the fan speed.
    /// </summary>
    public interface IKtMPxiChassisFanTrayCollectionControl
    {
        /// <summary>
        /// Gets the state of the fans, whether they are running at speed determined by the chassis's own control or not.
        /// </summary>
        bool Auto { get; }

        /// <summary>
        /// The maximum fan speed temperature value.
        /// </summary>
        int MaxRPMTemperature { get; set; }
    }
}
