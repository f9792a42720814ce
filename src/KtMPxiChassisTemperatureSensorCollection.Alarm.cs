/*
 * Implements the temperature sensor alarm interface by passing each property and method to the
 * fundamental wrapper held in _FundWrapper. Every member follows the same sequence: take the lock,
 * check disposal, call the wrapper, and throw KtMPxiChassisException if the wrapper returns a
 * nonzero status. Instrument errors are polled only after a successful call. The enable,
 * occurrence and clear calls select a sensor with the root driver's temperatureIndex, while the
 * threshold calls pass no sensor index. _FundWrapper and _pxiChassisDriver are assigned in
 * InitNode, so that must run before any member here is used.
 */
using System;
using Ivi.Driver;
using ZennoVex.Nimbus;
using KtPxiCFamilyFundamentalWrapper;

namespace Keysight.KtMPxiChassis
{
	/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Body/*' />
    internal sealed partial class KtMPxiChassisTemperatureSensorCollection : IKtMPxiChassisTemperatureSensorCollectionAlarm
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTemperatureSensorCollection1.0"]/Property[@name="Enabled"]/*' />
 		[DriverProperty]
		bool IKtMPxiChassisTemperatureSensorCollectionAlarm.Enabled
		{
			[NimbusCompilerModified]
			get
			{
				// The lock is held from the disposal check through the error poll, so the wrapper
				// call and the poll run as one step with respect to other AcquireLock callers.
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;
					bool alarmEnable = false;
					string functionName = "TemperatureSensor_get_AlarmEnabled";

                    // The sensor comes from temperatureIndex on the root driver, not from an
                    // argument, and the wrapper fills alarmEnable through ref.
                    status = _FundWrapper.GetAlarmEnable(_pxiChassisDriver.temperatureIndex, ref alarmEnable);
                    if (status != 0)
                    {
						// functionName is passed into the message lookup so the exception shows
						// which operation failed; the throw leaves the using block, which still
						// releases the lock, and skips PollInstrumentErrors.
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

					// The value is captured before polling, so the getter returns the wrapper's
					// result once the poll finishes.
					bool retVal = alarmEnable;
					PollInstrumentErrors();
					return retVal;
				}
			}
			[NimbusCompilerModified]
			set
			{
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;
					string functionName = "TemperatureSensor_set_AlarmEnabled";

					status = _FundWrapper.SetAlarmEnable(_pxiChassisDriver.temperatureIndex, value);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					PollInstrumentErrors();
				}
			}
		}

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTemperatureSensorCollection1.0"]/Property[@name="MaxTemperature"]/*' />
		[DriverProperty]
		int IKtMPxiChassisTemperatureSensorCollectionAlarm.MaxTemperature
		{
			[NimbusCompilerModified]
			get
			{
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;
					uint alarmThreshold = 0;
					string functionName = "TemperatureSensor_get_AlarmMaxTemperature";

					// The threshold read takes no sensor index, and null is passed as the second
					// argument.
					status = _FundWrapper.GetOverTempAlarmThreshold(ref alarmThreshold, null);
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					// Convert.ToInt32 on a uint throws OverflowException above int.MaxValue; for
					// example, 3000000000 would throw rather than wrap.
					int retVal = Convert.ToInt32(alarmThreshold);
					PollInstrumentErrors();
					return retVal;
				}
			}
			[NimbusCompilerModified]
			set
			{
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;
					string functionName = "TemperatureSensor_set_AlarmMaxTemperature";

					// Convert.ToUInt32 throws OverflowException for a negative value such as -5,
					// before the wrapper is called, so the device is not written.
					status = _FundWrapper.SetOverTempAlarmThreshold(Convert.ToUInt32(value));
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					PollInstrumentErrors();
				}
			}
		}

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTemperatureSensorCollection1.0"]/Property[@name="Occurred"]/*' />
		[DriverProperty]
		bool IKtMPxiChassisTemperatureSensorCollectionAlarm.Occurred
		{
			[NimbusCompilerModified]
			get
			{
				using (AcquireLock())
				{
					CheckDisposed();
					int status = 0;
					bool alarmCondition = false;
					string functionName = "TemperatureSensor_get_AlarmOccurred";

					// The wrapper fills alarmCondition through ref for the sensor at
					// temperatureIndex.
					status = _FundWrapper.GetAlarmCondition(_pxiChassisDriver.temperatureIndex, ref alarmCondition);
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					bool retVal = alarmCondition;
					PollInstrumentErrors();
					return retVal;
				}
			}
		}

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTemperatureSensorCollection1.0"]/Method[@name="Clear"]/*' />
		[DriverMethod]
		[NimbusCompilerModified]
		void IKtMPxiChassisTemperatureSensorCollectionAlarm.Clear()
		{
			using (AcquireLock())
			{
				CheckDisposed();
				int status = 0;
				string functionName = "TemperatureSensor_AlarmClear";

				// Only the alarm condition of the sensor at temperatureIndex is passed to the
				// wrapper to clear.
				status = _FundWrapper.ClearAlarmCondition(_pxiChassisDriver.temperatureIndex);
				if (status != 0)
				{
					string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
					throw new KtMPxiChassisException(errorMessage);
				}

				PollInstrumentErrors();
			}
		}

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTemperatureSensorCollection1.0"]/Method[@name="Configure_Boolean_Int32"]/*' />
		[DriverMethod]
		[NimbusCompilerModified]
		void IKtMPxiChassisTemperatureSensorCollectionAlarm.Configure(bool enabled, int maxTemperature)
		{
			using (AcquireLock())
			{
				CheckDisposed();
				int status = 0;
				string functionName = "TemperatureSensor_AlarmConfigure";

				// Each step throws on its own failure, so a failed first write stops before the
				// second one. In this branch, a negative maxTemperature throws in the conversion
				// before anything is written.
				if (enabled) //false->true ordering: set temp before enabling alarm
				{
					status = _FundWrapper.SetOverTempAlarmThreshold(Convert.ToUInt32(maxTemperature));
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					status = _FundWrapper.SetAlarmEnable(_pxiChassisDriver.temperatureIndex, enabled);
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}
				}
				else //true->false ordering: disable alarm, then set temp
				{
					// Because the disable runs first, Configure(false, -1) turns the alarm off and
					// then throws OverflowException while converting the threshold.
					status = _FundWrapper.SetAlarmEnable(_pxiChassisDriver.temperatureIndex, enabled);
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					status = _FundWrapper.SetOverTempAlarmThreshold(Convert.ToUInt32(maxTemperature));
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}
				}

				// Errors are polled once, after both writes have succeeded.
				PollInstrumentErrors();
	        }
		}
    }
}
