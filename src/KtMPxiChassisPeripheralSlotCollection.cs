/*
 * Builds the peripheral slot list as a repeated-capability collection. Names are SLOT followed by
 * the slot number, counted from the wrapper's minimum peripheral slot number. Each slot adds that
 * same minimum to its Index when it queries the wrapper. The enumerator, indexer and Count only
 * add locking and disposal checks over the base collection.
 */
using System;
using ZennoVex.Nimbus;
using Ivi.Driver;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    internal sealed class KtMPxiChassisPeripheralSlotCollection : RepCapCollection<KtMPxiChassisPeripheralSlot>,
        IKtMPxiChassisPeripheralSlotCollection
    {




        /// <summary>
        /// Null until InitNode; name generation dereferences it.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;
        KtMPxiChassis _pxiChassisDriver = null;



        public KtMPxiChassisPeripheralSlotCollection(DriverNode parent, string repCapName)
            : base(parent, repCapName)
        {
        }

        protected override void GetDynamicRepCapNames(string repCapName, System.Collections.Generic.IList<string> physicalNames)
        {

            // With a count of 3 and a minimum of 2 the names are SLOT2, SLOT3 and SLOT4; a count
            // of 0 adds no names. The minimum is queried anew for each name.
            for (int i = Convert.ToInt32( _FundWrapper.GetPeripheralSlotCount()), j = 0; j < i; j++)
                {
                    string strName = "SLOT" + (j+_FundWrapper.GetMinimumPeripheralSlotNumber()).ToString();
                        physicalNames.Add(strName);
                }


            // Runs after the generated names are appended so the base receives the full list.
            base.GetDynamicRepCapNames(repCapName, physicalNames);
        }

        #region KtMPxiChassisPeripheralSlotCollection Specific

        internal override void InitNode()
        {
            _pxiChassisDriver = (KtMPxiChassis)Root;

            if (_pxiChassisDriver == null)
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");

            // Assigned before base.InitNode() so name generation can use it if the base triggers
            // that during initialization.
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        #endregion

        #region IKtMPxiChassisPeripheralSlotCollection Members

        #region IEnumerable<IKtMPxiChassisPeripheralSlot>

        [DriverMethod]
        [NimbusCompilerModified]
        System.Collections.Generic.IEnumerator<IKtMPxiChassisPeripheralSlot> System.Collections.Generic.IEnumerable<IKtMPxiChassisPeripheralSlot>.GetEnumerator()
        {
            using (AcquireLock())
            {
                CheckDisposed();

                // Deferred iterator; slots are visited only as the caller advances it, after this
                // lock has been released.
                System.Collections.Generic.IEnumerator<IKtMPxiChassisPeripheralSlot> enumerator = EnumerateSlots();

                PollInstrumentErrors();

                return enumerator;
            }
        }

        private System.Collections.Generic.IEnumerator<IKtMPxiChassisPeripheralSlot> EnumerateSlots()
        {
            foreach (IKtMPxiChassisPeripheralSlot n in this)
                yield return n;
        }
        #endregion

        #region Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisPeripheralSlot> Members


        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisPeripheralSlot IIviRepeatedCapabilityCollection<IKtMPxiChassisPeripheralSlot>.this[[NullAllowed] string name]
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();

                    // Delegates to the base indexer; error polling is suppressed for the lookup.
                    return this[name];
                }
            }
        }

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        int IIviRepeatedCapabilityCollection<IKtMPxiChassisPeripheralSlot>.Count
        {
            get 
            {
                using (this.AcquireLock())
                {
                    this.CheckDisposed();

                    return this.Count;
                }
            }
        }

        #endregion

        #endregion
    }
}
