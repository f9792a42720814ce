/*
 * Gives a repeated capability class its fixed physical names, comma-separated; a collection of
 * that class starts with these names before it adds the ones it finds on the instrument.
 */
using System;

namespace ZennoVex.Nimbus {
	[global::System.AttributeUsage(global::System.AttributeTargets.Class)]
	internal sealed class PhysicalNamesAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
		internal PhysicalNamesAttribute(string names)
		{
			this.Names = names;
		}

		internal string Names
		{
			get;
			private set;
		}

		public bool UseQualifiedNames
		{
			get;
			set;
		}
	}
}
