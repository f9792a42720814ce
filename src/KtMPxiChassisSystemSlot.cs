/*
 * Reports the system slot's PCIe link and link mode by reading them through the root chassis's
 * fundamental wrapper, and hands out the negotiated-link collection it builds at construction.
 * Each property holds the lock shared by the whole driver tree and checks for disposal first. Both
 * link reads turn a status other than VI_SUCCESS into a KtMPxiChassisException whose text comes
 * from the root driver's error lookup. InitNode must run before either link read, because it fills
 * in the wrapper and driver fields from the root.
 */
using System;
using ZennoVex.Nimbus;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// The chassis's system slot: its PCIe link to the switch and the links it negotiated.
    /// </summary>
    internal sealed class KtMPxiChassisSystemSlot : DriverNode, IKtMPxiChassisSystemSlot
    {
        /// <summary>
        /// Null until InitNode runs; PCIeLink and PCIeLinkMode both read through it.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        KtMPxiChassis _pxiChassisDriver;
        readonly KtMPxiChassisPCIeNegotiatedLinkCollection _negotiatedLinks;

        public KtMPxiChassisSystemSlot(DriverNode parent) : base(parent)
        {
            // Created once here, so every PCIeNegotiatedLinks read returns this same instance.
            _negotiatedLinks = new KtMPxiChassisPCIeNegotiatedLinkCollection(this, "PCIeNegotiatedLink");
        }

        internal override void InitNode()
        {
            _pxiChassisDriver = (KtMPxiChassis)Root;
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        [DriverProperty]
        string IKtMPxiChassisSystemSlot.PCIeLink
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    string link = "";
                    // On a failing status the exception is thrown before PollInstrumentErrors, so
                    // errors are polled only after a successful read.
                    int status = _FundWrapper.GetSystemSlotLink(ref link);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "SystemSlot_get_PCIeLink"));
                    }
                    PollInstrumentErrors();
                    return link;
                }
            }
        }

        [DriverProperty]
        int IKtMPxiChassisSystemSlot.PCIeLinkMode
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int mode = 0;
                    int status = _FundWrapper.GetSystemSlotLinkMode(ref mode);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "SystemSlot_get_PCIeLinkMode"));
                    }
                    PollInstrumentErrors();
                    return mode;
                }
            }
        }

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisPCIeNegotiatedLinkCollection IKtMPxiChassisSystemSlot.PCIeNegotiatedLinks
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Only hands back the existing collection with no wrapper call, so no error
                    // poll happens here.
                    return _negotiatedLinks;
                }
            }
        }
    }
}
