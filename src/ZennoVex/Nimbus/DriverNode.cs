/*
 * A node of the driver's tree. Every node reaches the root, shares the root's session, lock and
 * disposed state, and polls the instrument's errors through the root. A node that is not a
 * repeated capability takes its parent's Index and PhysicalNameObject. InitNode inits the node's
 * children, in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZennoVex.Nimbus {
	public abstract class DriverNode
	{
		private readonly global::System.Collections.Generic.List<DriverNode> children = new global::System.Collections.Generic.List<DriverNode>();
		private readonly object lockObject = new object();
		private global::ZennoVex.Nimbus.Session session;
		private bool disposed;

		internal DriverNode(DriverNode parent)
		{
			if (parent != null)
			{
				parent.AddChild(this);
			}
		}

		internal DriverNode Parent
		{
			get;
			private set;
		}

		internal DriverNode Root
		{
			get { return this.Parent == null ? this : this.Parent.Root; }
		}

		internal global::ZennoVex.Nimbus.Session Session
		{
			get { return this.Root.session; }
			set { this.Root.session = value; }
		}

		internal virtual int Index
		{
			get { return this.Parent == null ? 0 : this.Parent.Index; }
		}

		internal virtual DriverNode PhysicalNameObject
		{
			get { return this.Parent == null ? null : this.Parent.PhysicalNameObject; }
		}

		internal void AddChild(DriverNode child)
		{
			child.Parent = this;
			this.children.Add(child);
		}

		internal global::System.IDisposable AcquireLock()
		{
			return new LockHolder(this.Root.lockObject);
		}

		internal void CheckDisposed()
		{
			if (this.IsDisposed)
			{
				throw new global::System.ObjectDisposedException(this.Root.GetType().Name);
			}
		}

		internal bool IsDisposed
		{
			get { return this.Root.disposed; }
			set { this.Root.disposed = value; }
		}

		internal virtual void PollInstrumentErrors()
		{
			if (this.Root != this)
			{
				this.Root.PollInstrumentErrors();
			}
		}

		internal virtual void InitNode()
		{
			foreach (DriverNode child in this.children)
			{
				child.InitNode();
			}
		}

		private sealed class LockHolder : global::System.IDisposable
		{
			private object held;

			internal LockHolder(object lockObject)
			{
				global::System.Threading.Monitor.Enter(lockObject);
				this.held = lockObject;
			}

			public void Dispose()
			{
				if (this.held != null)
				{
					global::System.Threading.Monitor.Exit(this.held);
					this.held = null;
				}
			}
		}
	}
}
