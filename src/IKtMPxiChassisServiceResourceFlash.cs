using System.Linq;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Represents a method for getting write-once data.
    /// Some of this data is visible to users, and some is not.
    /// Some is write-enabled, and some is not.
    /// </summary>
    public interface IKtMPxiChassisServiceResourceFlash
    {
        /// <summary>
        /// Gets or sets the serial number of the chassis. 
        /// This value is not detectable by the end user. This number is write-enabled.
        /// </summary>
        string SerialNumber { get; set; }

        /// <summary>
        /// Gets the factory manufacturing number of the chassis.
        /// This number and the serial number share the same field in the NVRAM, so 
        /// reading and writing ManufacturingNumber will read and write the SerialNumber.
        /// This number is not detectable by the end user. This number is static (never changes).
        /// </summary>
        string ManufacturingNumber { get; }

        /// <summary>
        /// Clears out all write-enabled items in flash memory, and writes zeros into those locations.
        /// Only the serial number is write-enabled – all other locations are write-protected. 
        /// After execution, the serial number is set to 0.0000000000.
        /// </summary>
        void Clear();

        /// <summary>
        /// Saves data from RAM to NVRAM (write command). 
        /// Because the NVRAM has limited guaranteed write cycles, write data only when needed.
        /// </summary>
        /// <param name="authorization">The Write authorization string.</param>
        void Write(string authorization);
    }
}
