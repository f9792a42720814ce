/*
 * Marks a method of the driver's interfaces.
 */
using System;

namespace ZennoVex.Nimbus {
	[global::System.AttributeUsage(global::System.AttributeTargets.Method)]
	internal sealed class DriverMethodAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
	}
}
