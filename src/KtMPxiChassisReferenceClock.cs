/*
 * Reads and sets the chassis reference-clock source and its automatic source selection, reads its
 * phase-lock state, and serves the reference-clock alarm from the same object. Alarm returns this
 * node itself, so the alarm members share its lock and its alarm-table index. InitNode finds that
 * index by name through the root, and every alarm call passes it to the wrapper's alarm-table
 * functions. Each accessor takes the lock, checks disposal and makes one wrapper call. A failed
 * status is thrown under an accessor-specific name; otherwise pending chassis errors are polled.
 */
using System;
using ZennoVex.Nimbus;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// The chassis reference clock and its alarm in the chassis alarm table.
    /// </summary>
    internal sealed class KtMPxiChassisReferenceClock : DriverNode, IKtMPxiChassisReferenceClock, IKtMPxiChassisReferenceClockAlarm
    {
        /// <summary>
        /// GetAlarmIndex compares this name exactly against each entry name read from the chassis
        /// alarm table.
        /// </summary>
        internal const string AlarmName = "Reference Clock";

        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        KtMPxiChassis _pxiChassisDriver;
        /// <summary>
        /// Index into the chassis alarm table; GetAlarmIndex gives uint.MaxValue when no entry
        /// carries AlarmName.
        /// </summary>
        uint _alarmIndex;

        public KtMPxiChassisReferenceClock(DriverNode parent) : base(parent)
        {
        }

        internal override void InitNode()
        {
            _pxiChassisDriver = (KtMPxiChassis)Root;
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            // Looked up once here, so the index stays fixed for the node's life. The lookup skips
            // any entry whose name the wrapper fails to read.
            _alarmIndex = _pxiChassisDriver.GetAlarmIndex(AlarmName);
            base.InitNode();
        }

        [DriverProperty]
        RefClockSource IKtMPxiChassisReferenceClock.Source
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int source = 0;
                    int status = _FundWrapper.GetRefClockSource(ref source);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_get_Source"));
                    }
                    PollInstrumentErrors();
                    // The integer is cast to the enum without a range check, so a code with no
                    // named member comes back as an unnamed RefClockSource value.
                    return (RefClockSource)source;
                }
            }
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // The enum is passed as its underlying integer, with no check here that the
                    // value names a defined member.
                    int status = _FundWrapper.SetRefClockSource((int)value);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_set_Source"));
                    }
                    PollInstrumentErrors();
                }
            }
        }

        [DriverProperty]
        bool IKtMPxiChassisReferenceClock.SourceAuto
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    bool auto = false;
                    int status = _FundWrapper.GetRefClockSourceAuto(ref auto);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_get_SourceAuto"));
                    }
                    PollInstrumentErrors();
                    return auto;
                }
            }
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int status = _FundWrapper.SetRefClockSourceAuto(value);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_set_SourceAuto"));
                    }
                    PollInstrumentErrors();
                }
            }
        }

        /// <summary>
        /// Returns this node rather than a separate object, which works because the class also
        /// implements the alarm interface. Nothing is read from the chassis, so no poll follows.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisReferenceClockAlarm IKtMPxiChassisReferenceClock.Alarm
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    return this;
                }
            }
        }

        /// <summary>
        /// Read-only, and fetched from the wrapper on every read with no caching.
        /// </summary>
        [DriverProperty]
        bool IKtMPxiChassisReferenceClock.IsPhaseLocked
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    bool locked = false;
                    int status = _FundWrapper.GetRefClockPhaseLocked(ref locked);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_get_IsPhaseLocked"));
                    }
                    PollInstrumentErrors();
                    return locked;
                }
            }
        }

        [DriverProperty]
        bool IKtMPxiChassisReferenceClockAlarm.Enabled
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    bool alarmEnable = false;
                    // Enabled reads the enable flag of the alarm-table entry at _alarmIndex, not a
                    // clock setting.
                    int status = _FundWrapper.GetAlarmEnable(_alarmIndex, ref alarmEnable);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_get_AlarmEnabled"));
                    }
                    PollInstrumentErrors();
                    return alarmEnable;
                }
            }
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int status = _FundWrapper.SetAlarmEnable(_alarmIndex, value);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_set_AlarmEnabled"));
                    }
                    PollInstrumentErrors();
                }
            }
        }

        [DriverProperty]
        bool IKtMPxiChassisReferenceClockAlarm.Occurred
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    bool alarmCondition = false;
                    // Occurred reads the alarm condition of that same entry, which Clear below
                    // resets.
                    int status = _FundWrapper.GetAlarmCondition(_alarmIndex, ref alarmCondition);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_get_AlarmOccurred"));
                    }
                    PollInstrumentErrors();
                    return alarmCondition;
                }
            }
        }

        [DriverMethod]
        void IKtMPxiChassisReferenceClockAlarm.Clear()
        {
            using (AcquireLock())
            {
                CheckDisposed();
                int status = _FundWrapper.ClearAlarmCondition(_alarmIndex);
                if (status != KtPxiCConstants.VI_SUCCESS)
                {
                    throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ReferenceClock_AlarmClear"));
                }
                PollInstrumentErrors();
            }
        }
    }
}
