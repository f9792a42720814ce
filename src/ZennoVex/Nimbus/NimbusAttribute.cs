/*
 * Common base of the framework's attributes; it carries nothing of its own.
 */
using System;

namespace ZennoVex.Nimbus {
	internal abstract class NimbusAttribute : global::System.Attribute
	{
	}
}
