/*
 * Reads the speed of one fan in a fan tray through the chassis driver's wrapper. Each member takes
 * the object lock and checks disposal first. The RPM reader converts the fan's and its parent
 * tray's zero-based positions into the instrument's numbering, asks the wrapper for the speed, and
 * turns a nonzero status into an exception before it polls instrument errors.
 */
namespace Keysight.KtMPxiChassis
{
	using System;
	using System.Runtime.CompilerServices;
	using Ivi.Driver;
	using ZennoVex.Nimbus;

	/// <SUMMARY>
	/// Keysight.KtMPxiChassis Driver, Channel 'Fan' class.
	///	<seealso cref="Keysight.KtMPxiChassis.KtMPxiChassisFanCollection"/>
	///	<seealso cref="Keysight.KtMPxiChassis.KtMPxiChassisFanTray"/>
	/// </SUMMARY>
	[PhysicalNames("FAN1", UseQualifiedNames = false)]
	internal sealed class KtMPxiChassisFan : RepCap, IKtMPxiChassisFan
	{
		public KtMPxiChassisFan ()
		{
		}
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

		#region IKtMPxiChassisFan Members

		[DriverProperty]
		int IKtMPxiChassisFan.RPM
		{
			[NimbusCompilerModified]
			get 
			{
				int returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					returnValue = 0;
					string callID = "Fan_get_RPM";

					// Both minimum indices are fetched on every read, so one RPM read makes three
					// wrapper calls; for example, fan Index 0 in tray Index 1 with both minima at
					// 1 asks the instrument for tray 2, fan 1.
					int minTrayIndex = Convert.ToInt32 (((KtMPxiChassis) Root).FundWrapper.GetFanTrayMinIndex ());
					int minFanIndex = Convert.ToInt32 (((KtMPxiChassis) Root).FundWrapper.GetFanMinIndex ());
					
					uint fanIndex = Convert.ToUInt32 (this.Index + minFanIndex);
					uint fanTrayIndex = Convert.ToUInt32 (this.Parent.Index + minTrayIndex);

					uint rpm = 0;
					int rv = ((KtMPxiChassis) Root).FundWrapper.GetFanSpeed (fanTrayIndex, fanIndex, ref rpm);
					
					if (rv != 0)
					{
						var errMessage = ((KtMPxiChassis) Root).lookupInstrumentError (rv, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}

					// Convert.ToInt32 throws OverflowException if the reported speed is above
					// int.MaxValue.
					returnValue = Convert.ToInt32 (rpm);

					this.PollInstrumentErrors();
					
					return returnValue;
					
				}
			}
		}
		#endregion
	}
}
