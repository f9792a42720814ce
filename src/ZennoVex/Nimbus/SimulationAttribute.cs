/*
 * Tags a property, possibly more than once, with a simulation mode and a default value for the
 * models handed to the base attribute. Validation checks that the mode and default fit together.
 */
using System;

namespace ZennoVex.Nimbus {
   	[global::System.AttributeUsage(global::System.AttributeTargets.Property, AllowMultiple = true)]
	internal sealed class SimulationAttribute : global::ZennoVex.Nimbus.ModelSpecificNimbusCodeWeaverAttribute
	{
		internal SimulationAttribute(global::ZennoVex.Nimbus.SimulationMode mode, params string[] models)
			: base(models)
		{
			this.Mode = mode;
		}

		public global::ZennoVex.Nimbus.SimulationMode Mode
		{
			get;
			private set;
		}

		public string Default
		{
			get;
			set;
		}

		internal override bool TryValidate(System.Reflection.PropertyInfo target, out string message, out string resolution)
		{
			message = resolution = string.Empty;

			// Any mode other than None must carry a non-null Default; resolution stays empty even
			// when this check fails.
			if(this.Mode != global::ZennoVex.Nimbus.SimulationMode.None && this.Default == null)
			{
				message = NclResources.SimulationDefaultValueShouldBeSpecified;
				return false;
			}

			return true;
		}
	}
}
