/*
 * Represents one fan tray of the chassis and gives access to its name and its fans. Both
 * properties take the object lock and check disposal, and neither polls instrument errors. Fans
 * returns the tray's child collection for the fan type, and that collection also carries the
 * tray's under-speed alarm.
 */
namespace Keysight.KtMPxiChassis
{
	using System.Runtime.CompilerServices;
	using Ivi.Driver;
	using ZennoVex.Nimbus;

	/// <SUMMARY>
	/// Keysight.KtMPxiChassis Driver, RepCap 'FanTray' class.
	///	<seealso cref="Keysight.KtMPxiChassis.KtMPxiChassisFanCollection"/>
	///	<seealso cref="Keysight.KtMPxiChassis.KtMPxiChassisFan"/>
	/// </SUMMARY>
	[PhysicalNames("FAN_TRAY1", UseQualifiedNames = false)]
	internal sealed class KtMPxiChassisFanTray : RepCap, IKtMPxiChassisFanTray
	{
		public KtMPxiChassisFanTray ()
		{
		}

		internal override void InitNode ()
		{
			this.CollectionStyleRepCaps[ typeof(KtMPxiChassisFan) ] = new KtMPxiChassisFanCollection (this, "Fan");
			base.InitNode ();
		}
		#region IKtMPxiChassisFanTray Members

		[DriverProperty (SuppressPollInstrumentErrors=true)]
		IKtMPxiChassisFanCollection IKtMPxiChassisFanTray.Fans
		{
			[NimbusCompilerModified]
			get 
			{
				IKtMPxiChassisFanCollection returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					// Looks up the child collection stored under the fan class type and returns
					// that stored object, cast to the collection interface.
					returnValue = (IKtMPxiChassisFanCollection) this.CollectionStyleRepCaps[ typeof(KtMPxiChassisFan) ];
					return returnValue;
				}
			}
		}
		#endregion

		#region IIviRepeatedCapabilityIdentification Members

		[DriverProperty (SuppressPollInstrumentErrors=true)]
		string IIviRepeatedCapabilityIdentification.Name
		{
			[NimbusCompilerModified]
			get 
			{
				string returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					returnValue = this.Name;
					return returnValue;
				}
			}
		}
		#endregion
	}
}
