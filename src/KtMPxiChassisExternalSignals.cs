/*
 * Exposes the chassis's clock-output switch and its trigger-port collection as one node under the
 * driver root. The clock-output getter and setter each take the node lock, check disposal and make
 * one wrapper call. A failed status becomes an exception named after the accessor, and pending
 * chassis errors are polled only after success. The trigger ports are a child collection built
 * with the node, while the wrapper and root references stay null until InitNode fills them in.
 */
using System;
using ZennoVex.Nimbus;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    /// <summary>
    /// The signals of the chassis's external interface: the 100 MHz clock output and the trigger ports.
    /// </summary>
    internal sealed class KtMPxiChassisExternalSignals : DriverNode, IKtMPxiChassisExternalSignals
    {
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        KtMPxiChassis _pxiChassisDriver;
        readonly KtMPxiChassisTriggerPortCollection _triggerPorts;

        public KtMPxiChassisExternalSignals(DriverNode parent) : base(parent)
        {
            // Built in the constructor with this node as parent and "TriggerPort" as the
            // collection name.
            _triggerPorts = new KtMPxiChassisTriggerPortCollection(this, "TriggerPort");
        }

        internal override void InitNode()
        {
            // The cast assumes the tree's root is the KtMPxiChassis driver; any other root throws
            // InvalidCastException.
            _pxiChassisDriver = (KtMPxiChassis)Root;
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }

        [DriverProperty]
        bool IKtMPxiChassisExternalSignals.ClockOutputEnabled
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    bool enabled = false;
                    int status = _FundWrapper.GetClockOutputEnabled(ref enabled);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ExternalSignals_get_ClockOutputEnabled"));
                    }
                    // Reached only on a successful status, so a wrapper failure is reported under
                    // this getter's own name rather than by the poll.
                    PollInstrumentErrors();
                    return enabled;
                }
            }
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int status = _FundWrapper.SetClockOutputEnabled(value);
                    if (status != KtPxiCConstants.VI_SUCCESS)
                    {
                        throw new KtMPxiChassisException(_pxiChassisDriver.lookupInstrumentError(status, "ExternalSignals_set_ClockOutputEnabled"));
                    }
                    PollInstrumentErrors();
                }
            }
        }

        /// <summary>
        /// No poll is needed here: the getter returns the child node built in the constructor and
        /// never calls the chassis.
        /// </summary>
        [DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtMPxiChassisTriggerPortCollection IKtMPxiChassisExternalSignals.TriggerPorts
        {
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    return _triggerPorts;
                }
            }
        }
    }
}
