/*
 * Marks the class that lists the instrument families and their models.
 */
using System;

namespace ZennoVex.Nimbus {
	[global::System.AttributeUsage(global::System.AttributeTargets.Class)]
	internal sealed class InstrumentFamiliesAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
	}
}
