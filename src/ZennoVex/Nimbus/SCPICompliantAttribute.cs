/*
 * Records one boolean flag on an assembly; the constructor sets it and an internal settable
 * property holds it.
 */
using System;

namespace ZennoVex.Nimbus {
   	[global::System.AttributeUsage(global::System.AttributeTargets.Assembly)]
	internal sealed class SCPICompliantAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
		internal SCPICompliantAttribute(bool compliant)
		{
			this.Compliant = compliant;
		}

		internal bool Compliant
		{
			get;
			set;
		}
	}
}
