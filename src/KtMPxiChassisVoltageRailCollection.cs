/*
 * Exposes the chassis power rails as a Nimbus repeated-capability collection of
 * KtMPxiChassisVoltageRail items whose names are read from the hardware. InitNode caches the root
 * driver's fundamental wrapper, and GetDynamicRepCapNames relies on it to count the rails and
 * fetch each name, so InitNode has to come first. Interface members take the node lock and check
 * disposal; enumeration polls instrument errors afterward, while the indexer and Count suppress
 * polling.
 */
namespace Keysight.KtMPxiChassis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ivi.Driver;
    using ZennoVex.Nimbus;
    
    
    #region IKtMPxiChassisVoltageRailCollection
    /// <summary>
    /// Representes the Nimbus-based IVI-COM object 'IKtMPxiChassisVoltageRailCollection'
    /// </summary>
    internal sealed class KtMPxiChassisVoltageRailCollection : ZennoVex.Nimbus.RepCapCollection<KtMPxiChassisVoltageRail>, IKtMPxiChassisVoltageRailCollection
    {
        /// <summary>
        /// Null until InitNode; GetDynamicRepCapNames would dereference it.
        /// </summary>
        private KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;
        private KtMPxiChassis _pxiChassisDriver = null;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="parent">Our parent DriverNode</param>
        /// <param name="repCapName">Our rep cap name</param>
        public KtMPxiChassisVoltageRailCollection(ZennoVex.Nimbus.DriverNode parent, string repCapName)
            : base(parent, repCapName)
        {
        }
        
        /// <summary>
        /// Called when Nimbus needs the dynamic rep cap names from us.
        /// </summary>
        /// <param name="repCapName">Our rep cap name</param>
        /// <param name="physicalNames">An IList that we populate.</param>
        protected override void GetDynamicRepCapNames(string repCapName, IList<string> physicalNames)
        {
		    int err = 0;
            // Rails are queried by zero-based position; a count of 3 asks for names at 0, 1 and 2.
            int powerRailCount = System.Convert.ToInt32(this._FundWrapper.GetPowerRailCount());
            for (int i = 0; i < powerRailCount; i++)
            {
                string voltageRailName = "";
                err = this._FundWrapper.GetPowerRailName(System.Convert.ToUInt32(i), ref voltageRailName);
                // Rails whose name lookup fails are left out silently, so the collection can hold
                // fewer rails than the hardware count.
                if (err == (int) KtMPxiChassisErrorCodes.Good)
                {
                    physicalNames.Add(voltageRailName);
                }
            }
            // Called after the hardware names are added so the base sees the full list.
            base.GetDynamicRepCapNames(repCapName, physicalNames);
        }
        
        /// <summary>
        /// Our Init function, called by Nimbus when we are supposed to finish our initialization
        /// </summary>
        internal override void InitNode()
        {
            // A Root of the wrong type throws InvalidCastException at the cast rather than
            // reaching the null check.
            _pxiChassisDriver = (KtMPxiChassis)this.Root;
            if (_pxiChassisDriver == null) {
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");
            }
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        /// <summary>
        /// Lazily walks the voltage rails of this collection.
        /// </summary>
        private IEnumerator<IKtMPxiChassisVoltageRail> EnumerateVoltageRails()
        {
            foreach (IKtMPxiChassisVoltageRail voltageRail in this)
            {
                // Runs lazily as the caller advances, so items are produced after GetEnumerator
                // has released its lock.
                yield return voltageRail;
            }
        }

        #region IKtMPxiChassisVoltageRailCollection Interface
        [DriverMethod]
        IEnumerator<IKtMPxiChassisVoltageRail> System.Collections.Generic.IEnumerable<IKtMPxiChassisVoltageRail>.GetEnumerator()
        {
            using (AcquireLock())
            {
                CheckDisposed();
                IEnumerator<IKtMPxiChassisVoltageRail> returnValue = EnumerateVoltageRails();
                PollInstrumentErrors();
                return returnValue;
            }
        }

        /// <summary>
        /// Delegates to the base indexer, which returns the rail with that name, without polling
        /// errors.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisVoltageRail IIviRepeatedCapabilityCollection<IKtMPxiChassisVoltageRail>.this[[NullAllowed] string name]
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    return this[name];
                }
            }
        }

        /// <summary>
        /// Count reflects the names gathered by GetDynamicRepCapNames, including any skipped rails'
        /// absence.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        int IIviRepeatedCapabilityCollection<IKtMPxiChassisVoltageRail>.Count
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    return Count;
                }
            }
        }
        #endregion
    }
    #endregion
}
