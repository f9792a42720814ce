/*
 * Presents the chassis fan trays as a repeated-capability collection and carries the fan settings
 * that apply to the whole chassis. InitNode caches the root driver and its fundamental wrapper,
 * and every later step goes through that wrapper: GetDynamicRepCapNames asks it for tray names,
 * and the control properties read the auto-control flag and read or write the thermostat setpoint.
 * Each wrapper-backed accessor takes the node lock, checks disposal, calls the wrapper, turns a
 * non-success status into a KtMPxiChassisException through the driver's lookupInstrumentError, and
 * polls instrument errors only after a successful call.
 */
using System;
using ZennoVex.Nimbus;
using Ivi.Driver;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    internal sealed class KtMPxiChassisFanTrayCollection : RepCapCollection<KtMPxiChassisFanTray>,
        IKtMPxiChassisFanTrayCollection,
        IKtMPxiChassisFanTrayCollectionControl
    {
        /// <summary>
        /// Wrapper shared with the rest of the driver; it is null until InitNode runs, so name
        /// discovery and the control properties depend on InitNode having run first.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper     _FundWrapper     = null;
        /// <summary>
        /// Root driver cached by InitNode; here it is used only to turn wrapper status codes into
        /// error messages.
        /// </summary>
        KtMPxiChassis           _pxiChassisDriver = null;
        

        /// <summary>
        /// Creates a new instance of the KtMPxiChassisFanTrayCollection
        /// </summary>
        /// <param name="parent">A reference to the driver node that contains the collection.</param>
        /// <param name="repCapName">A comma-delimited list of repeated capability identifiers that the collection represents. This parameter is not case sensitive.</param>

        public KtMPxiChassisFanTrayCollection(DriverNode parent, string repCapName)
            : base(parent, repCapName)
        {
        }

        /// <summary>
        /// Adds the names the wrapper reports for trays 1 up to count minus 1, then lets the base
        /// finish with the extended list. With a count of 3, trays 1 and 2 are queried; a count of
        /// 0 or 1 adds nothing.
        /// </summary>
        protected override void GetDynamicRepCapNames(string repCapName, System.Collections.Generic.IList<string> physicalNames)
        {

            int ret = 0;

            // Tray position 0 is the fixed [PhysicalNames] name FAN_TRAY1 on KtMPxiChassisFanTray.
            for (int i = Convert.ToInt32(_FundWrapper.GetFanTrayCount()), j = 1; j < i; j++)
            {
                string strName = "";
                ret = _FundWrapper.GetFanTrayName(Convert.ToUInt32(j), ref strName);

                // A tray whose name lookup fails is skipped without an error, so the collection
                // can hold fewer trays than the wrapper's count.
                if (ret == KtPxiCConstants.VI_SUCCESS)
                {
                    physicalNames.Add(strName);
                }
            }


            // Called after the dynamic names are appended so the base sees them together with any
            // names already in the list.
            base.GetDynamicRepCapNames(repCapName, physicalNames);
        }

        internal override void InitNode()
        {
            // A Root that is not a KtMPxiChassis makes this cast throw InvalidCastException; the
            // check below only handles a null Root.
            _pxiChassisDriver = (KtMPxiChassis)Root;

            if (_pxiChassisDriver == null)
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");

            // Set before base.InitNode() so the wrapper is already in place for any name lookup
            // the base performs during its own initialization.
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        [DriverMethod]
        [NimbusCompilerModified]
        System.Collections.Generic.IEnumerator<IKtMPxiChassisFanTray> System.Collections.Generic.IEnumerable<IKtMPxiChassisFanTray>.GetEnumerator()
        {
            using (AcquireLock())
            {
                CheckDisposed();

                // EnumerateFanTrays is an iterator, so nothing is enumerated here; the trays are
                // walked only when the caller advances the enumerator, after this lock has been
                // released.
                System.Collections.Generic.IEnumerator<IKtMPxiChassisFanTray> enumerator = EnumerateFanTrays();

                PollInstrumentErrors();

                return enumerator;
            }
        }

        private System.Collections.Generic.IEnumerator<IKtMPxiChassisFanTray> EnumerateFanTrays()
        {
            // Iterates the base collection of concrete trays and hands each one out through its
            // interface.
            foreach (IKtMPxiChassisFanTray n in this)
                yield return n;
        }

        #region IKtMPxiChassisFanTrayCollection Members


        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisFanTray IIviRepeatedCapabilityCollection<IKtMPxiChassisFanTray>.this[[NullAllowed] string name]
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();

                    // Resolves the name through the base class indexer; this accessor only adds
                    // locking and the disposal check, with error polling suppressed.
                    return this[name];
                }
            }
        }

        [DriverProperty( SuppressPollInstrumentErrors = true )]
        int IIviRepeatedCapabilityCollection<IKtMPxiChassisFanTray>.Count
        {
            get
            {
                using ( this.AcquireLock() )
                {
                    this.CheckDisposed();

                    return this.Count;
                }
            }
        }

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisFanTrayCollectionControl IKtMPxiChassisFanTrayCollection.Control
        {
            get
            {
                using ( this.AcquireLock() )
                {
                    this.CheckDisposed();
                    // The collection itself implements the control interface, so Control returns
                    // the same object rather than a separate one.
                    return this;
                }
            }
        }
        #endregion

        #region IKtMPxiChassisFanTrayCollectionControl Members

        //******************************************************************
        // Property "Auto"
        //
        [DriverProperty]
        bool IKtMPxiChassisFanTrayCollectionControl.Auto
        {
            get
            {
                int ret = KtPxiCConstants.VI_SUCCESS;
                bool pbtAutoControlEnabled = false;

                string errFunctionName = "FanControl_get_Auto";

                using (AcquireLock())
                {
                    CheckDisposed();

                    // Reads the auto fan-control flag from the wrapper; the initial false is
                    // returned only if the call succeeds without changing it, since a failure
                    // throws first.
                    ret = _FundWrapper.GetFanAutoControlEnabled(ref pbtAutoControlEnabled);

                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {
                        string errMessage = _pxiChassisDriver.lookupInstrumentError(ret, errFunctionName, false);
                        throw new KtMPxiChassisException(errMessage);
                    }

                    PollInstrumentErrors();

                    return pbtAutoControlEnabled;

                }
            }
        }

        //******************************************************************
        // Property "MaxRPMTemperature"
        //
        [DriverProperty]
        int IKtMPxiChassisFanTrayCollectionControl.MaxRPMTemperature
        {
            get
            {
                int ret = KtPxiCConstants.VI_SUCCESS;
                uint pbtSetpoint = 0;

                string errFunctionName = "FanControl_get_MaxRPMTemperature";

                using (AcquireLock())
                {
                    CheckDisposed();

                    ret = _FundWrapper.GetChassisThermostatSetpoint(ref pbtSetpoint);

                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {
                        string errMessage = _pxiChassisDriver.lookupInstrumentError(ret, errFunctionName, false);
                        throw new KtMPxiChassisException(errMessage);
                    }

                    // Convert.ToInt32 throws OverflowException for a setpoint above int.MaxValue
                    // rather than wrapping to a negative number.
                    int MaxRPMTemperature = Convert.ToInt32(pbtSetpoint);

                    PollInstrumentErrors();

                    return MaxRPMTemperature;
                }

            }

            set
            {
                int ret = KtPxiCConstants.VI_SUCCESS;

                string errFunctionName = "FanControl_set_MaxRPMTemperature";

                using (AcquireLock())
                {
                    CheckDisposed();

                    // Convert.ToUInt32 throws OverflowException for a negative value, so for
                    // example -5 fails here before the wrapper is called and no setpoint is
                    // written.
                    ret = _FundWrapper.SetChassisThermostatSetpoint(Convert.ToUInt32(value));

                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {
                        string errMessage = _pxiChassisDriver.lookupInstrumentError(ret, errFunctionName, false);
                        throw new KtMPxiChassisException(errMessage);
                    }

                    // Errors are polled only after the write succeeded; a failed status has
                    // already thrown.
                    PollInstrumentErrors();
                }
            }
        }


        #endregion
    }
}
