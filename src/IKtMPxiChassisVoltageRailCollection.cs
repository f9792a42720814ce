namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// A collection of voltage rails.
    /// </summary>
    public interface IKtMPxiChassisVoltageRailCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisVoltageRail>
    {
    }
}
