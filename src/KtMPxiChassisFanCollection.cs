/*
 * Holds the fans of one fan tray and also acts as that tray's under-speed alarm, since the Alarm
 * property returns the collection itself. InitNode stores the root driver, its wrapper and the
 * lowest tray number, and name discovery and every alarm member depend on those fields being set.
 * Each alarm member shifts the tray's zero-based Index by that minimum to get the instrument's
 * tray number and calls one or two wrapper functions. A nonzero status is turned into a
 * KtMPxiChassisException through the driver's error lookup, and instrument errors are polled only
 * after every call has succeeded.
 */
namespace Keysight.KtMPxiChassis
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using Ivi.Driver;
	using ZennoVex.Nimbus;
	using KtPxiCFamilyFundamentalWrapper;

	/// <SUMMARY>
	/// Keysight.KtMPxiChassis Driver, Repeated Capability 'Fan' Collection class.
	/// <seealso cref="Keysight.KtMPxiChassis.KtMPxiChassisFan"/>
	/// </SUMMARY>
	internal sealed class KtMPxiChassisFanCollection : RepCapCollection<KtMPxiChassisFan>, IKtMPxiChassisFanCollection, IKtMPxiChassisFanCollectionAlarm
	{
		/// <summary>
		/// Set in InitNode from the root driver; every instrument call in this class goes through
		/// it.
		/// </summary>
		private KtPxiCFamilyFundamentalWrapper _FundWrapper;
		/// <summary>
		/// Root driver, kept so nonzero status codes can be turned into error messages.
		/// </summary>
		private KtMPxiChassis _pxiChassisDriver;
		/// <summary>
		/// Lowest tray number on the instrument, added to this.Index; for example, Index 0 with a
		/// minimum of 1 addresses tray 1.
		/// </summary>
		private int minTrayIndex;

		public KtMPxiChassisFanCollection (DriverNode parent, string repCapName)
			: base (parent, repCapName)
		{
		}
		#region IEnumerable<IKtMPxiChassisFan> Members, IEnumerable Members

		/// <summary>
		/// Adds the names of the fans the chassis reports for this fan tray to the supplied list,
		/// then calls the base implementation.
		/// </summary>		
		protected override void GetDynamicRepCapNames (string repCapName, IList<string> physicalNames)
		{
			int status = 0;
			// Fan positions are queried from 1 up to fanCount - 1, so a count of 3 queries positions 1
			// and 2 and a count of 0 or 1 adds no names; position 0 is the fixed [PhysicalNames]
			// name FAN1 on KtMPxiChassisFan.
			int minFanIndex = 1;

			// The tray number is the physical name index as it stands, with no minimum added.
			uint trayNumber = Convert.ToUInt32 (this.PhysicalNameObject.Index);
			int fanCount = Convert.ToInt32 (_FundWrapper.GetFanCount (trayNumber));

			for (int index = minFanIndex; index < fanCount; index++)
			{
				string nameBuffer = string.Empty;
				status = _FundWrapper.GetFanName (trayNumber, Convert.ToUInt32(index), ref nameBuffer);
				// A fan whose name query returns a nonzero status is skipped without an error, so
				// the list can hold fewer names than the loop covers.
				if (status == 0)
					physicalNames.Add (nameBuffer);
			}

			// The base implementation runs after the dynamic names have been added to the list.
			base.GetDynamicRepCapNames (repCapName, physicalNames);
		}

		internal override void InitNode ()
		{
			// An explicit cast yields null only when Root is null and throws InvalidCastException
			// for any other type, so the check below catches only a missing root.
			_pxiChassisDriver = (KtMPxiChassis) Root;

			if (_pxiChassisDriver == null)
			{
				throw new KtMPxiChassisException ("KtMPxiChassisDriver not found");
			}

			// get FundWrapper module, for calling instrument driver methods.
			_FundWrapper = _pxiChassisDriver.FundWrapper;

			// Read once here, so the alarm members need no extra wrapper call to number the tray.
			minTrayIndex = Convert.ToInt32 (_FundWrapper.GetFanTrayMinIndex ());
			base.InitNode ();
		}

		/// <SUMMARY>
		/// Returns an enumerator over the fans in the collection.
		/// </SUMMARY>
		[DriverMethod]
		[NimbusCompilerModified]
		System.Collections.Generic.IEnumerator<IKtMPxiChassisFan> System.Collections.Generic.IEnumerable<IKtMPxiChassisFan>.GetEnumerator ()
		{
			System.Collections.Generic.IEnumerator<IKtMPxiChassisFan> returnValue;
			using (AcquireLock())
			{
				CheckDisposed();
				// EnumerateFans is an iterator, so no fan is visited until the caller advances it,
				// and that happens after this lock has been released.
				returnValue = EnumerateFans ();
				PollInstrumentErrors();
				return returnValue;
			}
		}

		private System.Collections.Generic.IEnumerator<IKtMPxiChassisFan> EnumerateFans ()
		{
			foreach (IKtMPxiChassisFan repCap in this)
			{
				yield return repCap;
			}
		}
		#endregion

		#region IIviRepeatedCapabilityCollection<IKtMPxiChassisFan> Members

		/// <SUMMARY>
		/// Gets the fan with the specified name.
		/// </SUMMARY>
		[DriverProperty (SuppressPollInstrumentErrors=true)]
		IKtMPxiChassisFan IIviRepeatedCapabilityCollection<IKtMPxiChassisFan>.this[[NullAllowed] string name]
		{
			[NimbusCompilerModified]
			get 
			{
				IKtMPxiChassisFan returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					// Delegates to the base name indexer.
					returnValue = this[name];
					return returnValue;
				}
			}
		}
		#endregion

		#region IIviRepeatedCapabilityCollection Members

		/// <SUMMARY>
		/// Gets a read-only integer that specifies the number of
		/// elements in the collection. 
		/// </SUMMARY>
		[DriverProperty (SuppressPollInstrumentErrors=true)]
		int IIviRepeatedCapabilityCollection<IKtMPxiChassisFan>.Count
		{
			[NimbusCompilerModified]
			get 
			{
				int returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					returnValue = Count;
					return returnValue;
				}
			}
		}
		#endregion

		#region IKtMPxiChassisFanCollection Members

		[DriverProperty (SuppressPollInstrumentErrors=true)]
		IKtMPxiChassisFanCollectionAlarm IKtMPxiChassisFanCollection.Alarm
		{
			[NimbusCompilerModified]
			get 
			{
				IKtMPxiChassisFanCollectionAlarm returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					// The collection is its own alarm, so alarm settings always apply to the tray
					// that owns these fans.
					returnValue = this;
					return returnValue;
				}
			}
		}
		#endregion

		#region IKtMPxiChassisFanCollectionAlarm Members

		[DriverMethod]
		[NimbusCompilerModified]
		void IKtMPxiChassisFanCollectionAlarm.Clear ()
		{
			using (AcquireLock())
			{
				CheckDisposed();
				int status = 0;

				// Label passed to the error lookup so a failure message names this operation.
				string callID = "Fan_get_AlarmClear";

				int index = this.Index + minTrayIndex;
				// Clears the tray's latched alarm condition, which Occurred reports.
				status = _FundWrapper.ClearFanTrayAlarmCondition (Convert.ToUInt32 (index));

				if (status != 0)
				{
					var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
					throw new KtMPxiChassisException (errMessage);
				}				
				this.PollInstrumentErrors();
			}
		}

		[DriverProperty]
		bool IKtMPxiChassisFanCollectionAlarm.Enabled
		{
			[NimbusCompilerModified]
			get 
			{
				bool returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;

					bool enabled = false;
					string callID = "Fan_get_AlarmEnabled";

					int index = this.Index + minTrayIndex;
					// The flag is filled by reference and is returned only when the status is
					// zero.
					status = _FundWrapper.GetFanTrayAlarmEnable (Convert.ToUInt32 (index), ref enabled);

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}
					returnValue = enabled;

					this.PollInstrumentErrors();
					return returnValue;					
				}
			}
			[NimbusCompilerModified]
			set 
			{
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;

					string callID = "Fan_set_AlarmEnabled";

					int index = this.Index + minTrayIndex;
					// Failure throws before polling, so instrument errors are polled only after a
					// successful write.
					status = _FundWrapper.SetFanTrayAlarmEnable (Convert.ToUInt32 (index), value);

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}					
					this.PollInstrumentErrors();
				}
			}
		}

		[DriverProperty]
		int IKtMPxiChassisFanCollectionAlarm.MinRPM
		{
			[NimbusCompilerModified]
			get 
			{
				int returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;

					uint threshold = 0;
					string callID = "Fan_get_AlarmMinRPM";

					int index = this.Index + minTrayIndex;
					// The threshold comes back unsigned; Convert.ToInt32 below throws
					// OverflowException if it exceeds int.MaxValue.
					status = _FundWrapper.GetFanUnderspeedAlarmThreshold (Convert.ToUInt32 (index), ref threshold);

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}
					returnValue = Convert.ToInt32 (threshold);

					this.PollInstrumentErrors();
					return returnValue;					
				}
			}
			[NimbusCompilerModified]
			set 
			{
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;

					string callID = "Fan_set_AlarmMinRPM";

					int index = this.Index + minTrayIndex;
					// Convert.ToUInt32 throws OverflowException for a negative value before the
					// instrument is called.
					status = _FundWrapper.SetFanUnderspeedAlarmThreshold (Convert.ToUInt32 (index), Convert.ToUInt32 (value));

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}					
					this.PollInstrumentErrors();
				}
			}
		}

		[DriverProperty]
		bool IKtMPxiChassisFanCollectionAlarm.Occurred
		{
			[NimbusCompilerModified]
			get 
			{
				bool returnValue;
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;

					bool occurred = false;
					string callID = "Fan_get_AlarmOccurred";

					int index = this.Index + minTrayIndex;
					// Reports whether the alarm has fired for this tray; the flag is filled by
					// reference.
					status = _FundWrapper.GetFanTrayAlarmCondition (Convert.ToUInt32 (index), ref occurred);

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}
					returnValue = occurred;
					this.PollInstrumentErrors();
					return returnValue;					
				}
			}
		}

		[DriverMethod]
		[NimbusCompilerModified]
		void IKtMPxiChassisFanCollectionAlarm.Configure (bool enabled, int minRPM)
		{
			using (AcquireLock())
			{
				CheckDisposed();
				int status = 0;
				string callID = "Fan_AlarmConfigure";

				int index = this.Index + minTrayIndex;

				// The write order depends on enabled: the threshold is written before an enable,
				// and the alarm is disabled before the threshold is written.
				if (enabled)
				{
					// Set speed before enabling
					status = _FundWrapper.SetFanUnderspeedAlarmThreshold (Convert.ToUInt32 (index), Convert.ToUInt32 (minRPM));

					// A failure here throws before the enable write, so the alarm's enabled state
					// is left as it was.
					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}

					// Enable the alarm
					status = _FundWrapper.SetFanTrayAlarmEnable (Convert.ToUInt32 (index), enabled);

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}
				}
				else
				{
					// Disable the alarm before setting the speed
					status = _FundWrapper.SetFanTrayAlarmEnable (Convert.ToUInt32 (index), enabled);

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}

					// If this write fails, the alarm is already disabled but keeps its previous
					// threshold.
					status = _FundWrapper.SetFanUnderspeedAlarmThreshold (Convert.ToUInt32 (index), Convert.ToUInt32 (minRPM));

					if (status != 0)
					{
						var errMessage = _pxiChassisDriver.lookupInstrumentError (status, callID, false);
						throw new KtMPxiChassisException (errMessage);
					}
				}
				// Errors are polled once, after both writes have succeeded.
				this.PollInstrumentErrors();
			}
		}
		#endregion
	}
}
