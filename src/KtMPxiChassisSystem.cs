/*
 * Reports the chassis's identity, uptime and self-test results, and switches its identify state,
 * through the shared fundamental wrapper. Every member takes the node lock, checks disposal and
 * makes its wrapper calls. A failed status is thrown under an accessor-specific name; otherwise
 * pending chassis errors are polled. The wrapper and root references arrive only in InitNode, so
 * they are null until it runs. The one-argument self-test query routes through the two-argument
 * one, so both reach the chassis by a single path.
 */
using System;
using ZennoVex.Nimbus;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// The chassis's system capability: its identity, uptime, self-test queue and identify state.
    /// </summary>
    internal sealed class KtMPxiChassisSystem : DriverNode, IKtMPxiChassisSystem
    {
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        KtMPxiChassis _pxiChassisDriver;

        public KtMPxiChassisSystem(DriverNode parent) : base(parent)
        {
        }

        internal override void InitNode()
        {
            _pxiChassisDriver = (KtMPxiChassis)Root;
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        [DriverProperty]
        string IKtMPxiChassisSystem.SerialNumber
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    string serialNumber = "";
                    int status = _FundWrapper.GetSerialNumber(ref serialNumber);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_get_SerialNumber"));
                    }
                    PollInstrumentErrors();
                    return serialNumber;
                }
            }
        }

        [DriverProperty]
        double IKtMPxiChassisSystem.Uptime
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // The wrapper reports uptime in seconds as a double, and the getter returns it
                    // unchanged.
                    double seconds = 0;
                    int status = _FundWrapper.GetUptime(ref seconds);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_get_Uptime"));
                    }
                    PollInstrumentErrors();
                    return seconds;
                }
            }
        }

        [DriverProperty]
        int IKtMPxiChassisSystem.SelfTestErrorCount
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // The wrapper reports an unsigned count. Convert.ToInt32 below throws
                    // OverflowException for any count above int.MaxValue, for example 2147483648.
                    uint count = 0;
                    int status = _FundWrapper.GetSelfTestErrorCount(ref count);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_get_SelfTestErrorCount"));
                    }
                    PollInstrumentErrors();
                    return Convert.ToInt32(count);
                }
            }
        }

        /// <summary>
        /// Delegates through the interface cast to the two-argument form and drops the message, so
        /// both forms make the same single wrapper call.
        /// </summary>
        [DriverMethod]
        void IKtMPxiChassisSystem.SelfTestErrorQuery(out int errorCode)
        {
            ((IKtMPxiChassisSystem)this).SelfTestErrorQuery(out errorCode, out string errorMessage);
        }

        [DriverMethod]
        void IKtMPxiChassisSystem.SelfTestErrorQuery(out int errorCode, out string errorMessage)
        {
            using (AcquireLock())
            {
                CheckDisposed();
                // The out parameters must be assigned before the method can leave. These defaults
                // are also the starting values of the wrapper's ref arguments.
                errorCode = 0;
                errorMessage = "";
                int status = _FundWrapper.GetNextSelfTestError(ref errorCode, ref errorMessage);
                if (status != KtPxiCConstants.VI_SUCCESS)
                {
                    throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_SelfTestErrorQuery"));
                }
                PollInstrumentErrors();
            }
        }

        [DriverMethod]
        string[] IKtMPxiChassisSystem.GetSupportedInstrumentInformation()
        {
            using (AcquireLock())
            {
                CheckDisposed();
                // The array is sized by the installed-chassis count, read once up front; a count
                // of zero gives an empty array and skips the loop.
                string[] information = new string[_FundWrapper.GetInstalledChassisCount()];
                for (uint index = 0; index < information.Length; index++)
                {
                    string model = "", serialNumber = "";
                    int chassisNumber = 0;
                    // A failure at any index throws at once, discarding entries already filled,
                    // and the poll below is skipped.
                    int status = _FundWrapper.GetInstalledChassisInfo(index, ref model, ref serialNumber, ref chassisNumber);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_GetSupportedInstrumentInformation"));
                    }
                    // Each entry joins three fields with commas, so model A, serial 123 and
                    // chassis number 2 give "A,123,2". A comma inside a field is not escaped.
                    information[index] = model + "," + serialNumber + "," + chassisNumber;
                }
                // Polled once after the whole loop rather than once per chassis.
                PollInstrumentErrors();
                return information;
            }
        }

        [DriverProperty]
        int IKtMPxiChassisSystem.ChassisNumber
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int chassisNumber = 0;
                    int status = _FundWrapper.GetChassisNumber(ref chassisNumber);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_get_ChassisNumber"));
                    }
                    PollInstrumentErrors();
                    return chassisNumber;
                }
            }
        }

        [DriverProperty]
        bool IKtMPxiChassisSystem.Identify
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    bool identify = false;
                    // Each read asks the wrapper again rather than returning the last value set
                    // through the setter below.
                    int status = _FundWrapper.GetIdentify(ref identify);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_get_Identify"));
                    }
                    PollInstrumentErrors();
                    return identify;
                }
            }
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int status = _FundWrapper.SetIdentify(value);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "System_set_Identify"));
                    }
                    PollInstrumentErrors();
                }
            }
        }
    }
}
