/*
 * Base of the attributes that apply to some instrument models only; it keeps the models it is
 * given and lets each subclass validate the property it tags.
 */
using System;

namespace ZennoVex.Nimbus {
	internal abstract class ModelSpecificNimbusCodeWeaverAttribute : global::ZennoVex.Nimbus.NimbusAttribute
	{
		protected ModelSpecificNimbusCodeWeaverAttribute(params string[] models)
		{
			this.Models = models;
		}

		internal string[] Models
		{
			get;
			private set;
		}

		internal abstract bool TryValidate(System.Reflection.PropertyInfo target, out string message, out string resolution);
	}
}
