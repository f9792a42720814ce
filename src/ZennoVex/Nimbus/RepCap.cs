/*
 * One element of a repeated capability: its name, its position in its collection, and the child
 * collections it owns, keyed by the repeated capability type they hold.
 */
using System;
using System.Collections.Generic;

namespace ZennoVex.Nimbus {
	internal abstract class RepCap : global::ZennoVex.Nimbus.DriverNode
	{
		private readonly global::System.Collections.Generic.Dictionary<global::System.Type, DriverNode> collectionStyleRepCaps = new global::System.Collections.Generic.Dictionary<global::System.Type, DriverNode>();
		private int index;

		protected RepCap()
			: base(null)
		{
		}

		internal string Name
		{
			get { return this.PhysicalName; }
		}

		internal string PhysicalName
		{
			get;
			private set;
		}

		internal override int Index
		{
			get { return this.index; }
		}

		internal override DriverNode PhysicalNameObject
		{
			get { return this; }
		}

		internal global::System.Collections.Generic.IDictionary<global::System.Type, DriverNode> CollectionStyleRepCaps
		{
			get { return this.collectionStyleRepCaps; }
		}

		internal void Place(string physicalName, int position)
		{
			this.PhysicalName = physicalName;
			this.index = position;
		}
	}
}
