/*
 * Represents one peripheral slot and reports its PCIe link limits and current state: maximum and
 * negotiated link speed and width. Every getter maps the zero-based Index to a slot number by
 * adding the wrapper's minimum peripheral slot number, fetched anew on each call. It then queries
 * the wrapper under the node lock. A non-success status becomes a KtMPxiChassisException through
 * the root driver's lookupInstrumentError, which receives the getter's own function name so the
 * message shows which property failed. Errors are polled only after success.
 */
using System;
using ZennoVex.Nimbus;
using Ivi.Driver;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Declares no fixed physical names; slot names such as SLOTn come from the collection's
    /// GetDynamicRepCapNames.
    /// </summary>
    [ZennoVex.Nimbus.PhysicalNames("", UseQualifiedNames = false)]
    internal sealed class KtMPxiChassisPeripheralSlot : RepCap, IKtMPxiChassisPeripheralSlot
    {


        /// <summary>
        /// Set in InitNode; each getter reads through it, so none of them may run before
        /// initialization.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;

      
        public KtMPxiChassisPeripheralSlot()
        {
        }

        internal override void InitNode()
        {
            // Direct cast of the root; a root that is not KtMPxiChassis throws
            // InvalidCastException.
            _FundWrapper = ((KtMPxiChassis)Root).FundWrapper;
            base.InitNode();
        }

        #region IKtMPxiChassisPeripheralSlot Members


        [DriverProperty(SuppressPollInstrumentErrors=true)]
        string IIviRepeatedCapabilityIdentification.Name
        {
            get 
            {
                using (this.AcquireLock())
                {
                    CheckDisposed();

                    // Returns the base RepCap name, such as a SLOTn name built by the collection.
                    return this.Name;
                }
            }
        }

 
        // Property "Max PCIe Link Speed"
        [DriverProperty]
        PCIeLinkSpeed IKtMPxiChassisPeripheralSlot.PCIeMaximumLinkSpeed
        {
            get 
           {
               uint iSlot = 0;
              uint iSlotMin;
              int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                string errFunctionName = "PeripheralSlots_get_PCIeMaximumLinkSpeed";
              int psPCIeMaximumLinkSpeed = 0;

                using (AcquireLock())
                {
                    CheckDisposed();


                    // Index is zero-based within the collection; the next lines translate it into
                    // the wrapper's slot numbering.
                    iSlot = (uint)this.Index;

                     iSlotMin = _FundWrapper.GetMinimumPeripheralSlotNumber();
                    ret = KtPxiCConstants.VI_SUCCESS;
                   psPCIeMaximumLinkSpeed = 0;
                    // With a minimum slot number of 2, Index 0 asks for slot 2 and Index 3 asks
                    // for slot 5.
                    ret = _FundWrapper.GetPeripheralSlotMaximumLinkSpeed(iSlot + iSlotMin, ref psPCIeMaximumLinkSpeed);


                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {

                        string errMessage = ((KtMPxiChassis)Root).lookupInstrumentError(ret, errFunctionName, false);

                        throw new KtMPxiChassisException(errMessage);
                    }

 
                   PollInstrumentErrors();
                    // The enum cast does not check the value, so a speed code that PCIeLinkSpeed
                    // does not name passes through as its raw number.
                    return (PCIeLinkSpeed)psPCIeMaximumLinkSpeed;
                }
            }
        }


        // Property "PCIe Max Link Width"
        [DriverProperty]
        int IKtMPxiChassisPeripheralSlot.PCIeMaximumLinkWidth
        {
            get 
            {
                uint iSlot = 0;
                uint iSlotMin;
                    int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                    string errFunctionName = "PeripheralSlots_get_PCIeMaximumLinkWidth";
                    int psPCIeMaximumLinkWidth = 0;

                using (AcquireLock())
                    {
                        CheckDisposed();


                        iSlot = (uint)this.Index;

                        iSlotMin = _FundWrapper.GetMinimumPeripheralSlotNumber();

                        ret = KtPxiCConstants.VI_SUCCESS;

                        psPCIeMaximumLinkWidth = 0;


                        // Maximum width uses the same slot translation as maximum speed and
                        // returns the integer exactly as the wrapper reports it.
                        ret = _FundWrapper.GetPeripheralSlotMaximumLinkWidth(iSlot + iSlotMin, ref psPCIeMaximumLinkWidth);

                        if (KtPxiCConstants.VI_SUCCESS != ret)
                        {

                            string errMessage = ((KtMPxiChassis)Root).lookupInstrumentError(ret, errFunctionName, false);

                            throw new KtMPxiChassisException(errMessage);
                        }

                        PollInstrumentErrors();
                        return psPCIeMaximumLinkWidth;
                    }
            }
        }


        // Property "PCIe Negotiated Link Speed"
        [DriverProperty]
        PCIeLinkSpeed IKtMPxiChassisPeripheralSlot.PCIeNegotiatedLinkSpeed
        {
            get 
           {
               uint iSlot = 0;
               uint iSlotMin;
               int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                string errFunctionName = "PeripheralSlots_get_PCIeNegotiatedLinkSpeed";
               int psPCIeNegotiatedLinkSpeed = 0;

                using (AcquireLock())
                {
                    CheckDisposed();


                    iSlot = (uint)this.Index;

                    iSlotMin = _FundWrapper.GetMinimumPeripheralSlotNumber();
                    ret = KtPxiCConstants.VI_SUCCESS;
                    psPCIeNegotiatedLinkSpeed = 0;
                    // Differs from the maximum-speed getter only in the wrapper call and in the
                    // function name passed to the error lookup.
                    ret = _FundWrapper.GetPeripheralSlotNegotiatedLinkSpeed(iSlot + iSlotMin, ref psPCIeNegotiatedLinkSpeed);


                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {

                        string errMessage = ((KtMPxiChassis)Root).lookupInstrumentError(ret, errFunctionName, false);

                        throw new KtMPxiChassisException(errMessage);
                    }


 
 
                   PollInstrumentErrors();
                    // Same unchecked enum cast as the maximum speed, so unnamed codes pass through
                    // unchanged.
                    return (PCIeLinkSpeed)psPCIeNegotiatedLinkSpeed;
                }
            }
        }


        // Property "PCIe Link Width"
        [DriverProperty]
        int IKtMPxiChassisPeripheralSlot.PCIeNegotiatedLinkWidth
        {
            get 
            {
                uint iSlot = 0;
                uint iSlotMin;
                int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                string errFunctionName = "PeripheralSlots_get_PCIeNegotiatedLinkWidth";
                int psPCIeNegotiatedLinkWidth = 0;

                using (AcquireLock())
                {
                    CheckDisposed();


                    iSlot = (uint)this.Index;

                    iSlotMin = _FundWrapper.GetMinimumPeripheralSlotNumber();

                    ret = KtPxiCConstants.VI_SUCCESS;

                    psPCIeNegotiatedLinkWidth = 0;


                    // Same slot translation as the other getters; the raw width integer is
                    // returned unchanged.
                    ret = _FundWrapper.GetPeripheralSlotNegotiatedLinkWidth(iSlot + iSlotMin, ref psPCIeNegotiatedLinkWidth);

                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {

                        string errMessage = ((KtMPxiChassis)Root).lookupInstrumentError(ret, errFunctionName, false);

                        throw new KtMPxiChassisException(errMessage);
                    }

                    PollInstrumentErrors();
                    return psPCIeNegotiatedLinkWidth;
                }
            }
        }
        #endregion
    }
}
