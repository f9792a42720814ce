/*
 * A collection of repeated capabilities of one type. At InitNode it takes the type's fixed
 * [PhysicalNames] first, then the names that GetDynamicRepCapNames adds, and makes and inits one
 * element per name, its Index being its position. Names are looked up without regard to case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace ZennoVex.Nimbus {
	internal abstract class RepCapCollection<T> : global::ZennoVex.Nimbus.DriverNode, global::System.Collections.IEnumerable
		where T : global::ZennoVex.Nimbus.RepCap, new()
	{
		private readonly global::System.Collections.Generic.List<T> items = new global::System.Collections.Generic.List<T>();
		private readonly string repCapName;

		protected RepCapCollection(DriverNode parent, string repCapName)
			: base(parent)
		{
			this.repCapName = repCapName;
		}

		internal T this[string name]
		{
			get
			{
				foreach (T item in this.items)
				{
					if (string.Equals(item.Name, name, global::System.StringComparison.OrdinalIgnoreCase))
					{
						return item;
					}
				}
				throw new global::System.ArgumentException(string.Format("Unknown {0} name '{1}'.", this.repCapName, name), "name");
			}
		}

		internal int Count
		{
			get { return this.items.Count; }
		}

		public global::System.Collections.IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		protected virtual void GetDynamicRepCapNames(string repCapName, global::System.Collections.Generic.IList<string> physicalNames)
		{
		}

		internal override void InitNode()
		{
			global::System.Collections.Generic.List<string> names = new global::System.Collections.Generic.List<string>();
			global::ZennoVex.Nimbus.PhysicalNamesAttribute fixedNames = global::System.Reflection.CustomAttributeExtensions.GetCustomAttribute<global::ZennoVex.Nimbus.PhysicalNamesAttribute>(typeof(T));
			if (fixedNames != null)
			{
				names.AddRange(fixedNames.Names.Split(new[] { ',' }, global::System.StringSplitOptions.RemoveEmptyEntries | global::System.StringSplitOptions.TrimEntries));
			}
			this.GetDynamicRepCapNames(this.repCapName, names);

			for (int position = 0; position < names.Count; position++)
			{
				T item = new T();
				item.Place(names[position], position);
				this.AddChild(item);
				this.items.Add(item);
			}
			base.InitNode();
		}
	}
}
