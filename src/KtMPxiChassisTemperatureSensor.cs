/*
 * Represents one chassis temperature sensor and reads its current temperature. The zero-based
 * Index plus the wrapper's minimum sensor index gives the sensor number passed to the wrapper. A
 * non-success status is converted to a KtMPxiChassisException through the root driver's
 * lookupInstrumentError. Instrument errors are polled only after a successful read.
 */
using System;
using ZennoVex.Nimbus;
using Ivi.Driver;
using Keysight.KtPxiC;

namespace Keysight.KtMPxiChassis
{
    [ZennoVex.Nimbus.PhysicalNames("", UseQualifiedNames = false)]
    internal sealed class KtMPxiChassisTemperatureSensor : RepCap, IKtMPxiChassisTemperatureSensor
    {

        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper     = null;

        public KtMPxiChassisTemperatureSensor()
        {
        }

        internal override void InitNode()
        {
            // Direct cast of the root; a root of another type throws InvalidCastException.
            _FundWrapper = ((KtMPxiChassis)Root).FundWrapper;
            base.InitNode();
        }

        #region IKtMPxiChassisTemperatureSensor Members


        [DriverProperty(SuppressPollInstrumentErrors=true)]
        string IIviRepeatedCapabilityIdentification.Name
        {
            get 
            {
                using (this.AcquireLock())
                {
                    CheckDisposed();

                    return this.Name;
                }
            }
        }


        // Property "Temperature"
        [DriverProperty]
        double IKtMPxiChassisTemperatureSensor.Temperature
        {
            get
            {
                uint iIndex = 0;
                uint iSensorBase;
                int ret = KtPxiCConstants.VI_ERROR_PARAMETER1;
                string errFunctionName = "TemperatureSensor_get_Temperature";
                double ptTemperature = 0;

                using (AcquireLock())
                {
                    CheckDisposed();


                    iIndex = (uint)this.Index;
                    // The minimum index is fetched on every read; with a base of 1, Index 0 reads
                    // sensor 1.
                    iSensorBase = _FundWrapper.GetTemperatureSensorMinIndex();
                    ret = KtPxiCConstants.VI_SUCCESS;
                    ptTemperature = 0;


                    ret = _FundWrapper.GetTemperatureSensorValue(iIndex+iSensorBase, ref ptTemperature);

 
                    if (KtPxiCConstants.VI_SUCCESS != ret)
                    {

                        string errMessage = ((KtMPxiChassis)Root).lookupInstrumentError(ret, errFunctionName, false);

                        throw new KtMPxiChassisException(errMessage);
                    }

 
                   PollInstrumentErrors();
                    // Returned as the double the wrapper filled in, with no unit conversion here.
                    return ptTemperature;
                }
            }
        }
        #endregion
    }
}
