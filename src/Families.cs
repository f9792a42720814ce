namespace Keysight.KtMPxiChassis
{
    using ZennoVex.Nimbus;
    using Ivi.Driver;
    
    /// <summary>
    /// Proxy for a dual-based instrument family
    /// </summary>
    [InstrumentFamilies]
    static class Families 
    {
        internal const string DefaultFamily = "DefaultFamily";
        internal static readonly string[] DefaultFamilyMembers = new string[] { "M9019A", "M9018A", "M9010A", "M9018B", "M9043A" };
    }
}
