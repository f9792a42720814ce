/*
 * Marks a method or accessor whose body follows the framework's generated pattern.
 */
using System;

namespace ZennoVex.Nimbus {
	[global::System.AttributeUsage(global::System.AttributeTargets.Method)]
	internal sealed class NimbusCompilerModifiedAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
	}
}
