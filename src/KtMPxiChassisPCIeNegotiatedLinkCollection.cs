/*
 * Builds the list of system-slot PCIe links as a repeated-capability collection. Names are
 * generated as LINK followed by the link number, counting up from the wrapper's minimum link
 * number. InitNode must have cached the wrapper before those names are built. The enumerator,
 * indexer and Count only add locking and disposal checks over the base collection.
 */
using System;
using ZennoVex.Nimbus;
using Ivi.Driver;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    internal sealed class KtMPxiChassisPCIeNegotiatedLinkCollection : RepCapCollection<KtMPxiChassisPCIeNegotiatedLink>,
        IKtMPxiChassisPCIeNegotiatedLinkCollection
    {




        /// <summary>
        /// Null until InitNode; GetDynamicRepCapNames dereferences it.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;
        KtMPxiChassis _pxiChassisDriver = null;



        public KtMPxiChassisPCIeNegotiatedLinkCollection(DriverNode parent, string repCapName)
            : base(parent, repCapName)
        {
        }

        protected override void GetDynamicRepCapNames(string repCapName, System.Collections.Generic.IList<string> physicalNames)
        {

            // One name per link the wrapper counts; with a count of 2 and a minimum of 1 the names
            // are LINK1 and LINK2, and a count of 0 adds none. Unlike the fan trays, every name is
            // added without a per-link wrapper call that could fail.
            for (int i = Convert.ToInt32( _FundWrapper.GetSystemSlotLinkCount()), j = 0; j < i; j++)
            {
                // The minimum link number is fetched again on each pass instead of once before the
                // loop.
                string strName = "LINK" + (j+_FundWrapper.GetSystemSlotMinimumLinkNumber()).ToString();
                    physicalNames.Add(strName);
            }


            base.GetDynamicRepCapNames(repCapName, physicalNames);
        }

        #region KtMPxiChassisPCIeNegotiatedLinkCollection Specific

        internal override void InitNode()
        {
            _pxiChassisDriver = (KtMPxiChassis)Root;

            if (_pxiChassisDriver == null)
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");

            // Assigned before base.InitNode() so it is ready if the base builds names during its
            // initialization.
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        #endregion

        #region IKtMPxiChassisPCIeNegotiatedLinkCollection Members

        #region IEnumerable<IKtMPxiChassisPCIeNegotiatedLink>

        [DriverMethod]
        [NimbusCompilerModified]
        System.Collections.Generic.IEnumerator<IKtMPxiChassisPCIeNegotiatedLink> System.Collections.Generic.IEnumerable<IKtMPxiChassisPCIeNegotiatedLink>.GetEnumerator()
        {
            using (AcquireLock())
            {
                CheckDisposed();

                // Deferred iterator: links are walked only when the caller advances it, after the
                // lock here has been released.
                System.Collections.Generic.IEnumerator<IKtMPxiChassisPCIeNegotiatedLink> enumerator = EnumerateLinks();

                PollInstrumentErrors();

                return enumerator;
            }
        }

        private System.Collections.Generic.IEnumerator<IKtMPxiChassisPCIeNegotiatedLink> EnumerateLinks()
        {
            foreach (IKtMPxiChassisPCIeNegotiatedLink n in this)
                yield return n;
        }
        #endregion

        #region Ivi.Driver.IIviRepeatedCapabilityCollection<IKtMPxiChassisPCIeNegotiatedLink> Members


        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisPCIeNegotiatedLink IIviRepeatedCapabilityCollection<IKtMPxiChassisPCIeNegotiatedLink>.this[[NullAllowed] string name]
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();

                    // Looks the name up through the base indexer; polling is suppressed for this
                    // plain lookup.
                    return this[name];
                }
            }
        }

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        int IIviRepeatedCapabilityCollection<IKtMPxiChassisPCIeNegotiatedLink>.Count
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
