/*
 * Reads and sets the serial number held in the chassis flash, and clears or writes that flash. All
 * of this sits behind a three-level path, Service, Resource and Flash, that one node serves.
 * Resource and Flash return the node itself, so every level shares the same lock, wrapper and
 * disposal state. Each flash accessor makes one wrapper call, throws with an accessor-specific
 * name on a failed status and then polls pending chassis errors. The two navigation getters skip
 * the poll because they never reach the chassis.
 */
using System;
using ZennoVex.Nimbus;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// The chassis service capability, its resource and the resource's flash of write-once data.
    /// </summary>
    internal sealed class KtMPxiChassisService : DriverNode, IKtMPxiChassisService, IKtMPxiChassisServiceResource, IKtMPxiChassisServiceResourceFlash
    {
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        KtMPxiChassis _pxiChassisDriver;

        public KtMPxiChassisService(DriverNode parent) : base(parent)
        {
        }

        internal override void InitNode()
        {
            _pxiChassisDriver = (KtMPxiChassis)Root;
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisServiceResource IKtMPxiChassisService.Resource
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Returns this node as the resource level, and Flash below does the same for
                    // the flash level; neither makes a chassis call.
                    return this;
                }
            }
        }

        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisServiceResourceFlash IKtMPxiChassisServiceResource.Flash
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

        [DriverProperty]
        string IKtMPxiChassisServiceResourceFlash.SerialNumber
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    string serialNumber = "";
                    // The value comes from GetFlashSerialNumber, which is a different wrapper call
                    // from the GetSerialNumber that System.SerialNumber uses.
                    int status = _FundWrapper.GetFlashSerialNumber(ref serialNumber);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "Flash_get_SerialNumber"));
                    }
                    PollInstrumentErrors();
                    return serialNumber;
                }
            }
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int status = _FundWrapper.SetFlashSerialNumber(value);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "Flash_set_SerialNumber"));
                    }
                    PollInstrumentErrors();
                }
            }
        }

        [DriverProperty]
        string IKtMPxiChassisServiceResourceFlash.ManufacturingNumber
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Goes through the SerialNumber getter via the interface cast, so its value is
                    // that getter's and any failure is reported as Flash_get_SerialNumber.
                    return ((IKtMPxiChassisServiceResourceFlash)this).SerialNumber;
                }
            }
        }

        [DriverMethod]
        void IKtMPxiChassisServiceResourceFlash.Clear()
        {
            using (AcquireLock())
            {
                CheckDisposed();
                int status = _FundWrapper.ClearFlash();
                if (status != KtPxiCConstants.VI_SUCCESS)
                {
                    throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "Flash_Clear"));
                }
                PollInstrumentErrors();
            }
        }

        [DriverMethod]
        void IKtMPxiChassisServiceResourceFlash.Write(string authorization)
        {
            using (AcquireLock())
            {
                CheckDisposed();
                // The authorization string goes to the wrapper unchanged; a refusal comes back as
                // a failed status and is thrown under the name Flash_Write.
                int status = _FundWrapper.WriteFlash(authorization);
                if (status != KtPxiCConstants.VI_SUCCESS)
                {
                    throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "Flash_Write"));
                }
                PollInstrumentErrors();
            }
        }
    }
}
