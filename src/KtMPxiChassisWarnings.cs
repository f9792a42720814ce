namespace Keysight.KtMPxiChassis
{
    using System;
    using System.Runtime.InteropServices;
    using Ivi.Driver;

    /// <summary>
    /// This class holds the instrument specific warning identifiers.
    /// </summary>
    public sealed class KtMPxiChassisWarnings
    {
		/// <summary>
		/// BOOT_SELFTEST_FAILURE
		/// </summary>
		public static Guid BOOT_SELFTEST_FAILURE
		{
			get
			{
				return new Guid("8EA6E4BE-FC3F-419A-9EF6-A415388C7121");
			}
		}
	}
}
