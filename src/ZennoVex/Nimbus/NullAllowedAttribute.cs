/*
 * Marks a parameter that may be null.
 */
using System;

namespace ZennoVex.Nimbus {
	[global::System.AttributeUsage(global::System.AttributeTargets.Parameter)]
	internal sealed class NullAllowedAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
	}
}
