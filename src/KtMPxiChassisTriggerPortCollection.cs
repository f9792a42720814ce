/*
 * Exposes the chassis trigger ports as a Nimbus repeated-capability collection whose names are
 * read from the hardware at run time. InitNode takes the root driver and caches its fundamental
 * wrapper, and GetDynamicRepCapNames then uses that wrapper to count the ports and fetch each
 * name, so InitNode has to run before names are requested. Each interface member takes the node
 * lock and checks disposal first; enumeration and the bus-segment read then poll instrument
 * errors, while the indexer and Count do not.
 */
namespace Keysight.KtMPxiChassis
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ivi.Driver;
    using ZennoVex.Nimbus;
    
    
    #region IKtMPxiChassisTriggerPortCollection
    /// <summary>
    /// Representes the Nimbus-based IVI-COM object 'IKtMPxiChassisTriggerPortCollection'
    /// </summary>
    internal sealed class KtMPxiChassisTriggerPortCollection : ZennoVex.Nimbus.RepCapCollection<KtMPxiChassisTriggerPort>, IKtMPxiChassisTriggerPortCollection
    {
        /// <summary>
        /// Null until InitNode copies it from the root driver; every hardware query in this class
        /// goes through it.
        /// </summary>
        private KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;
        private KtMPxiChassis _pxiChassisDriver = null;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="parent">Our parent DriverNode</param>
        /// <param name="repCapName">Our rep cap name</param>
        public KtMPxiChassisTriggerPortCollection(ZennoVex.Nimbus.DriverNode parent, string repCapName)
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
            // Ports are addressed by a zero-based position, so a count of 4 asks for names at 0,
            // 1, 2 and 3.
            int trigPortCount = System.Convert.ToInt32(this._FundWrapper.GetTriggerPortCount());
            for (int i = 0; i < trigPortCount; i++)
            {
                string trigPortName = "";
                err = this._FundWrapper.GetTriggerPortName(System.Convert.ToUInt32(i), ref trigPortName);
                // A port whose name lookup returns anything but Good is skipped without an error.
                // With a count of 4 and a failure at position 2, only three names are added.
                if (err == (int) KtMPxiChassisErrorCodes.Good)
                {
                    physicalNames.Add(trigPortName);
                }
            }
            // The base call runs after the hardware names are in the list, so it sees them.
            base.GetDynamicRepCapNames(repCapName, physicalNames);
        }
        
        /// <summary>
        /// Our Init function, called by Nimbus when we are supposed to finish our initialization
        /// </summary>
        internal override void InitNode()
        {
			// If Root is not a KtMPxiChassis the cast throws InvalidCastException; the null check
			// below only covers a missing root.
			_pxiChassisDriver = (KtMPxiChassis)this.Root;
			if (_pxiChassisDriver == null)  {
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");
            }
            // The wrapper is cached before base.InitNode so it is in place for later name queries.
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        /// <summary>
        /// Lazily walks the trigger ports of this collection.
        /// </summary>
        private IEnumerator<IKtMPxiChassisTriggerPort> EnumerateTriggerPorts()
        {
            foreach (IKtMPxiChassisTriggerPort triggerPort in this)
            {
                // Being an iterator, this body runs only when the caller advances the enumerator,
                // after GetEnumerator has returned and released its lock.
                yield return triggerPort;
            }
        }

        #region IKtMPxiChassisTriggerPortCollection Interface
        [DriverMethod]
        IEnumerator<IKtMPxiChassisTriggerPort> IEnumerable<IKtMPxiChassisTriggerPort>.GetEnumerator()
        {
            using (AcquireLock())
            {
                CheckDisposed();
                IEnumerator<IKtMPxiChassisTriggerPort> returnValue = EnumerateTriggerPorts();
                PollInstrumentErrors();
                return returnValue;
            }
        }

        /// <summary>
        /// Hands the name to the base indexer, which returns the concrete port; polling is
        /// suppressed for this lookup.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisTriggerPort IIviRepeatedCapabilityCollection<IKtMPxiChassisTriggerPort>.this[[NullAllowed] string name]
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

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        int IIviRepeatedCapabilityCollection<IKtMPxiChassisTriggerPort>.Count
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

        [DriverProperty]
        int IKtMPxiChassisTriggerPortCollection.ConnectedPXITriggerBusSegment
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // The wrapper's result is cast to int before errors are polled and the value
                    // returned.
                    int returnValue = (int)this._FundWrapper.GetDefaultPxiBusSegmentTriggerPortIsConnectedTo();
                    PollInstrumentErrors();
                    return returnValue;
                }
            }
        }
        #endregion
    }
    #endregion
}
