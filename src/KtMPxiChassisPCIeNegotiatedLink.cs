/*
 * Represents one negotiated PCIe link of the system slot and exposes it read-only. Its zero-based
 * Index is offset by the wrapper's minimum link number to form the link number the wrapper
 * expects. The Speed and Width getters each fetch that minimum afresh and query the wrapper under
 * the node lock. When the status is not success they throw a KtMPxiChassisException whose message
 * comes from the root driver's lookupInstrumentError.
 */
using System;
using ZennoVex.Nimbus;
using Ivi.Driver;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// Declares no fixed physical names; the names for these links come from the collection's
    /// GetDynamicRepCapNames.
    /// </summary>
    [ZennoVex.Nimbus.PhysicalNames("", UseQualifiedNames = false)]
    internal sealed class KtMPxiChassisPCIeNegotiatedLink : RepCap, IKtMPxiChassisPCIeNegotiatedLink
    {


        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper = null;

      
        public KtMPxiChassisPCIeNegotiatedLink()
        {
        }

        internal override void InitNode()
        {
            // The root is cast directly, so a root of another type throws InvalidCastException
            // here.
            _FundWrapper = ((KtMPxiChassis)Root).FundWrapper;
            base.InitNode();
        }

        #region IKtMPxiChassisPCIeNegotiatedLink Members


        [DriverProperty(SuppressPollInstrumentErrors=true)]
        string IIviRepeatedCapabilityIdentification.Name
        {
            get 
            {
                using (this.AcquireLock())
                {
                    CheckDisposed();

                    // Returns the base RepCap name, such as a LINKn name built by the collection.
                    return this.Name;
                }
            }
        }

 
        // Property "Speed"
        [DriverProperty]
        PCIeLinkSpeed IKtMPxiChassisPCIeNegotiatedLink.Speed
        {
            get 
           {
                uint iLinkSlot = 0;
                uint iLinkMin;
                int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                string errFunctionName = "SystemSlots_get_PCIeNegotiatedLink";
                int psPCIeNegotiatedLinkSpeed = 0;

                using (AcquireLock())
                {
                    CheckDisposed();


                    iLinkSlot = (uint)this.Index;

                    iLinkMin = _FundWrapper.GetSystemSlotMinimumLinkNumber();
                    ret = KtPxiCConstants.VI_SUCCESS;
                    psPCIeNegotiatedLinkSpeed = 0;
                    // With a minimum link number of 1, Index 0 queries link 1 and Index 2 queries
                    // link 3.
                    ret = _FundWrapper.GetSystemSlotNegotiatedLinkSpeed(iLinkSlot+ iLinkMin, ref psPCIeNegotiatedLinkSpeed);


                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {

                        string errMessage = ((KtMPxiChassis)Root).lookupInstrumentError(ret, errFunctionName, false);

                        throw new KtMPxiChassisException(errMessage);
                    }

 
                   PollInstrumentErrors();
                    // The cast to PCIeLinkSpeed does not validate, so a code the enum does not
                    // name is returned as that raw numeric value.
                    return (PCIeLinkSpeed)psPCIeNegotiatedLinkSpeed;
                }
            }
        }


        // Property "Width"
        [DriverProperty]
        int IKtMPxiChassisPCIeNegotiatedLink.Width
        {
            get 
            {
                uint iLinkSlot = 0;
                uint iLinkMin;
                int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                string errFunctionName = "SystemSlots_get_PCIeNegotiatedLinkWidth";
                int psPCIeNegotiatedLinkWidth = 0;

                using (AcquireLock())
                {
                    CheckDisposed();


                    iLinkSlot = (uint)this.Index;

                    iLinkMin = _FundWrapper.GetSystemSlotMinimumLinkNumber();

                    ret = KtPxiCConstants.VI_SUCCESS;

                    psPCIeNegotiatedLinkWidth = 0;


                    // Uses the same link number as Speed; the width comes back as the raw integer
                    // the wrapper reports.
                    ret = _FundWrapper.GetSystemSlotNegotiatedLinkWidth(iLinkSlot+iLinkMin, ref psPCIeNegotiatedLinkWidth);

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
