namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// A collection of peripheral slots.
    /// </summary>
    public interface IKtMPxiChassisPeripheralSlotCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisPeripheralSlot>
    {
    }
}
