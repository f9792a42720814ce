/*
 * Represents one chassis power rail as a Nimbus repeated capability and also serves as that rail's
 * alarm object. Readings and alarm thresholds are addressed by the rail's position (Index), while
 * alarm enable, state and clear use an alarm index that the root driver looks up from the rail's
 * physical name. Each member takes the node lock, checks disposal, calls the fundamental wrapper,
 * turns a non-Good error code into a KtMPxiChassisException whose text comes from the driver's
 * lookupInstrumentError, and on success polls instrument errors. InitNode must have run first so
 * the driver and wrapper are cached.
 */
namespace Keysight.KtMPxiChassis
{
    using System;
    using Ivi.Driver;
    using ZennoVex.Nimbus;
    
    
    #region IKtMPxiChassisVoltageRail
    /// <summary>
    /// Representes the Nimbus-based IVI-COM object 'IKtMPxiChassisVoltageRail'
    /// </summary>
    [PhysicalNames("", UseQualifiedNames=false)]
    internal sealed class KtMPxiChassisVoltageRail : ZennoVex.Nimbus.RepCap, IKtMPxiChassisVoltageRail, IIviRepeatedCapabilityIdentification, IKtMPxiChassisVoltageRailAlarm
    {
        /// <summary>
        /// Both fields are null until InitNode fills them from the root driver; the members below
        /// depend on them.
        /// </summary>
        private KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;
        private KtMPxiChassis _pxiChassisDriver = null;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        public KtMPxiChassisVoltageRail()
        {
        }
        
        /// <summary>
        /// Our Init function, called by Nimbus when we are supposed to finish our initialization
        /// </summary>
        internal override void InitNode()
        {
            // A Root of another type makes the cast throw InvalidCastException; the null check
            // catches only a missing root.
            _pxiChassisDriver = (KtMPxiChassis)this.Root;
            if (_pxiChassisDriver == null) {
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");
            }
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }
        #region IKtMPxiChassisVoltageRail Interface
        /// <summary>
        /// Returns the rail's name without polling instrument errors.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        string IIviRepeatedCapabilityIdentification.Name
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    return Name;
                }
            }
        }

        [DriverProperty]
        double IKtMPxiChassisVoltageRail.ExpectedVoltage
        {
            get
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    double returnValue = 0;

                    // The rail's position in its collection is the index the wrapper expects for
                    // voltage queries.
                    uint powerRailIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_get_Voltage";
                    // The wrapper writes the reading through the ref argument; on a non-Good code
                    // it is discarded and an exception is thrown instead.
                    err = _FundWrapper.GetPowerRailExpectedVoltage(powerRailIndex, ref returnValue);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)   {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName, false);
                        throw new KtMPxiChassisException(errorString);
                    }
                    PollInstrumentErrors();
                    return returnValue;
                }
            }
        }

        [DriverProperty]
        double IKtMPxiChassisVoltageRail.Voltage
        {
            get
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    double returnValue = 0;

                    // Reads the present rail voltage, addressed by position like ExpectedVoltage.
                    uint powerRailIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_get_Voltage";
                    err = _FundWrapper.GetPowerRailVoltage(powerRailIndex, ref returnValue);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)   {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName, false);
                        throw new KtMPxiChassisException(errorString);
                    }
                    PollInstrumentErrors();
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Returns this same object, so alarm members share the rail's lock, disposal state and
        /// names.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisVoltageRailAlarm IKtMPxiChassisVoltageRail.Alarm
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
        #region IKtMPxiChassisVoltageRailAlarm Interface
        [DriverMethod]
        void IKtMPxiChassisVoltageRailAlarm.Clear()
        {
            using(AcquireLock()) {
                CheckDisposed();
                // This starting value is replaced below; the alarm index actually used comes from
                // GetAlarmIndex keyed by the physical name.
                uint alarmIndex = (uint) this.Index;
                int err = (int) KtMPxiChassisErrorCodes.Good;
                string _methodName = "VoltageRail_AlarmClear";

                string railName = this.PhysicalName;
                alarmIndex = _pxiChassisDriver.GetAlarmIndex(railName);
                // Any index above 2000 is treated as "not found" and reported before the hardware
                // is touched: 2001 throws, 2000 proceeds.
                if (alarmIndex > 2000)
                {
                    throw ErrorService.UnexpectedResponse("Alarm index not found.");
                }

                // Clears the latched alarm condition for the looked-up alarm index.
                err = _FundWrapper.ClearAlarmCondition(alarmIndex);
                if (err != (int) KtMPxiChassisErrorCodes.Good)   {
                    string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName, false);
                    throw new KtMPxiChassisException(errorString);
                }
                PollInstrumentErrors();
            }
        }

        [DriverProperty]
		[Simulation(SimulationMode.Manual)]
		bool IKtMPxiChassisVoltageRailAlarm.Occurred
        {
            get
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint alarmIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_get_AlarmOccurred";
                    bool returnValue = false;

                    string railName = this.PhysicalName;
                    // The alarm state is read by alarm index, not by the rail's position.
                    alarmIndex = _pxiChassisDriver.GetAlarmIndex(railName);

                    // The wrapper sets returnValue through the ref argument; it stays false only
                    // if the hardware reports no alarm.
                    err = _FundWrapper.GetAlarmCondition(alarmIndex, ref returnValue);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)   {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName, false);
                        throw new KtMPxiChassisException(errorString);
                    }
                    PollInstrumentErrors();
                    return returnValue;
                }
            }
        }

        [DriverProperty]
        bool IKtMPxiChassisVoltageRailAlarm.Enabled
        {
            get
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint alarmIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_get_AlarmEnabled";
                    bool returnValue = false;

                    string railName = this.PhysicalName;
                    // Enable state is read by alarm index from the physical name.
                    alarmIndex = _pxiChassisDriver.GetAlarmIndex(railName);

                    err = _FundWrapper.GetAlarmEnable(alarmIndex, ref returnValue);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)   {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName, false);
                        throw new KtMPxiChassisException(errorString);
                    }
                    PollInstrumentErrors();
                    return returnValue;
                }
            }
            set
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint alarmIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_set_AlarmEnabled";

                    string railName = this.PhysicalName;
                    alarmIndex = _pxiChassisDriver.GetAlarmIndex(railName);
                    // Writes the new enable state by alarm index; thresholds are left as they are.
                    err = _FundWrapper.SetAlarmEnable(alarmIndex, value);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)   {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName, false);
                        throw new KtMPxiChassisException(errorString);
                    }
                    PollInstrumentErrors();
                }
            }
        }

        /// <summary>
        /// Applies both thresholds and the enable state. When enabling, the lower then upper
        /// thresholds are written first and the alarm is switched on last; when disabling, the
        /// alarm is switched off first and the thresholds written after. A failing step throws at
        /// once, leaving earlier writes in place: if the upper write fails while enabling, the
        /// lower limit is already changed and the enable state is unchanged.
        /// </summary>
        [DriverMethod]
        void IKtMPxiChassisVoltageRailAlarm.Configure(bool enabled, double lowerLimit, double upperLevel)
        {
            using(AcquireLock()) {
                CheckDisposed();
                uint powerRailIndex = (uint) this.Index;
                int err = (int) KtMPxiChassisErrorCodes.Good;
                string methodName = "VoltageRail_AlarmConfigure";
                bool lowerLimitInput = true;

                if (enabled)
                {
                    lowerLimitInput = true;
                    // Thresholds are addressed by the rail's position; true selects the lower
                    // limit.
                    err = _FundWrapper.SetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimitInput, lowerLimit);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }
                
                    lowerLimitInput = false;
                    // False selects the upper limit, which takes the upperLevel argument.
                    err = _FundWrapper.SetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimitInput, upperLevel);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    string railName = PhysicalName;
                    // powerRailIndex is reused to hold the alarm index, so this must stay after
                    // both threshold writes or they would go to the alarm index.
                    powerRailIndex = _pxiChassisDriver.GetAlarmIndex(railName);
                    err = _FundWrapper.SetAlarmEnable(powerRailIndex, enabled);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }
                }
                else
                {
                    string railName = PhysicalName;
                    uint alarmIndex = _pxiChassisDriver.GetAlarmIndex(railName);
                    // In this branch the alarm index goes into its own variable, so powerRailIndex
                    // still holds the rail's position for the threshold writes below.
                    err = _FundWrapper.SetAlarmEnable(alarmIndex, enabled);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    lowerLimitInput = true;
                    err = _FundWrapper.SetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimitInput, lowerLimit);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    lowerLimitInput = false;
                    // Thresholds are still written while disabling, so the limits stored in
                    // hardware always match the arguments passed in.
                    err = _FundWrapper.SetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimitInput, upperLevel);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }
                }

                PollInstrumentErrors();
            }
        }

        [DriverProperty]
        double IKtMPxiChassisVoltageRailAlarm.LowerLimit
        {
            get
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint powerRailIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_get_AlarmLowerLimit";
                    double setVoltage = 0.0;
                    // True asks the wrapper for the lower threshold, filled into setVoltage by
                    // reference.
                    bool lowerLimit = true;

                    err = _FundWrapper.GetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimit, ref setVoltage);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    PollInstrumentErrors();
                    return setVoltage;
                }
            }
            set
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint powerRailIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string methodName = "VoltageRail_set_AlarmLowerLimit";
                    bool lowerLimit = true;

                    // Writes only the lower threshold by rail position; the enable state and upper
                    // limit are untouched.
                    err = _FundWrapper.SetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimit, value);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    PollInstrumentErrors();
                }
            }
        }

        [DriverProperty]
        double IKtMPxiChassisVoltageRailAlarm.UpperLimit
        {
            get
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint powerRailIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string _methodName = "VoltageRail_get_AlarmUpperLimit";
                    double setVoltage = 0.0;
                    // False selects the upper threshold, using the same wrapper call as
                    // LowerLimit.
                    bool lowerLimit = false;

                    err = _FundWrapper.GetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimit, ref setVoltage);
                    if (err != (int) KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, _methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    PollInstrumentErrors();
                    return setVoltage;
                }
            }
            set
            {
                using(AcquireLock()) {
                    CheckDisposed();
                    uint powerRailIndex = (uint) this.Index;
                    int err = (int) KtMPxiChassisErrorCodes.Good;
                    string methodName = "VoltageRail_set_AlarmUpperLimit";
                    bool lowerLimit = false;

                    // Writes only the upper threshold; no check is made here that it stays above
                    // the lower one.
                    err = _FundWrapper.SetVoltageHiLowAlarmThreshold(powerRailIndex, lowerLimit, value);
                    if (err != (int)KtMPxiChassisErrorCodes.Good)
                    {
                        string errorString = _pxiChassisDriver.lookupInstrumentError(err, methodName);
                        throw new KtMPxiChassisException(errorString);
                    }

                    PollInstrumentErrors();
                }
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
