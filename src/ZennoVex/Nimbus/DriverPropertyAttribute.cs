/*
 * Marks a property of the driver's interfaces; SuppressPollInstrumentErrors records that the
 * property does not poll the instrument's errors.
 */
using System;

namespace ZennoVex.Nimbus {
	[global::System.AttributeUsage(global::System.AttributeTargets.Property)]
	internal sealed class DriverPropertyAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
		public bool SuppressPollInstrumentErrors
		{
			get;
			set;
		}
	}
}
