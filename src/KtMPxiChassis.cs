/*
 * The driver's root. The constructor opens the chassis that the resource name gives through the
 * chassis wrapper, refuses a model outside the driver's family, finds the temperature alarm in the
 * chassis alarm table, creates the nine capability nodes and inits the tree. Every node polls the
 * chassis's pending errors through this class, and Dispose closes the wrapper.
 */
namespace Keysight.KtMPxiChassis
{
    using System;
    using ZennoVex.Nimbus;
    using Keysight.KtPxiC;

    /// <summary>
    /// The KtMPxiChassis instrument driver: opens one PXIe chassis and gives access to its capabilities.
    /// </summary>
    public sealed class KtMPxiChassis : DriverNode, IKtMPxiChassis, IDisposable
    {
        internal const string TemperatureAlarmName = "Temperature";

        internal KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper FundWrapper;

        /// <summary>
        /// The temperature alarm's index in the chassis alarm table.
        /// </summary>
        internal uint temperatureIndex;

        private readonly KtMPxiChassisSystem system;
        private readonly KtMPxiChassisSystemSlot systemSlot;
        private readonly KtMPxiChassisTemperatureSensorCollection temperatureSensors;
        private readonly KtMPxiChassisVoltageRailCollection voltageRails;
        private readonly KtMPxiChassisReferenceClock referenceClock;
        private readonly KtMPxiChassisFanTrayCollection fanTrays;
        private readonly KtMPxiChassisExternalSignals externalSignals;
        private readonly KtMPxiChassisService service;
        private readonly KtMPxiChassisPeripheralSlotCollection peripheralSlots;

        /// <summary>
        /// Opens the chassis that the resource name gives.
        /// </summary>
        /// <param name="resourceName">The chassis resource, such as PXI0::CHASSIS1::BACKPLANE::INSTR.</param>
        public KtMPxiChassis(string resourceName)
            : base(null)
        {
            FundWrapper = new KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper();
            int status = FundWrapper.Open(resourceName);
            if (status != KtPxiCConstants.VI_SUCCESS)
            {
                throw new KtMPxiChassisException(lookupInstrumentError(status, "Initialize"));
            }

            string model = "";
            status = FundWrapper.GetModel(ref model);
            if (status != KtPxiCConstants.VI_SUCCESS || Array.IndexOf(Families.DefaultFamilyMembers, model) < 0)
            {
                string errMessage = status != KtPxiCConstants.VI_SUCCESS
                    ? lookupInstrumentError(status, "Initialize")
                    : "The chassis model " + model + " is not supported by this driver.";
                FundWrapper.Close();
                throw new KtMPxiChassisException(errMessage);
            }
            Session = new Session { InstrumentModel = model };

            temperatureIndex = GetAlarmIndex(TemperatureAlarmName);

            system = new KtMPxiChassisSystem(this);
            systemSlot = new KtMPxiChassisSystemSlot(this);
            temperatureSensors = new KtMPxiChassisTemperatureSensorCollection(this, "TemperatureSensor");
            voltageRails = new KtMPxiChassisVoltageRailCollection(this, "VoltageRail");
            referenceClock = new KtMPxiChassisReferenceClock(this);
            fanTrays = new KtMPxiChassisFanTrayCollection(this, "FanTray");
            externalSignals = new KtMPxiChassisExternalSignals(this);
            service = new KtMPxiChassisService(this);
            peripheralSlots = new KtMPxiChassisPeripheralSlotCollection(this, "PeripheralSlot");
            InitNode();
        }

        /// <summary>
        /// Returns the index in the chassis alarm table of the alarm of that name, or a value
        /// above 2000 when the table has none.
        /// </summary>
        internal uint GetAlarmIndex(string alarmName)
        {
            uint count = FundWrapper.GetAlarmCount();
            for (uint index = 0; index < count; index++)
            {
                string name = "";
                if (FundWrapper.GetAlarmName(index, ref name) == KtPxiCConstants.VI_SUCCESS && name == alarmName)
                {
                    return index;
                }
            }
            return uint.MaxValue;
        }

        /// <summary>
        /// Returns the chassis's text for the status, with the function name and the status.
        /// </summary>
        internal string lookupInstrumentError(int status, string functionName, bool isWarning = false)
        {
            string message = "";
            FundWrapper.GetErrorMessage(status, ref message);
            return string.Format("{0} in {1}: {2} (status 0x{3:X8})", isWarning ? "Warning" : "Error", functionName, message, status);
        }

        internal override void PollInstrumentErrors()
        {
            int code = 0;
            string message = "";
            int status = FundWrapper.GetPendingError(ref code, ref message);
            if (status != KtPxiCConstants.VI_SUCCESS)
            {
                throw new KtMPxiChassisException(lookupInstrumentError(status, "PollInstrumentErrors"));
            }
            if (code != 0)
            {
                throw new KtMPxiChassisException(message);
            }
        }

        /// <summary>
        /// Closes the chassis. Every member throws ObjectDisposedException afterwards.
        /// </summary>
        public void Dispose()
        {
            using (AcquireLock())
            {
                if (!IsDisposed)
                {
                    IsDisposed = true;
                    FundWrapper.Close();
                }
            }
        }

        /// <summary>
        /// Gets an instance of the System capability.
        /// </summary>
        public IKtMPxiChassisSystem System
        {
            get { using (AcquireLock()) { CheckDisposed(); return system; } }
        }

        /// <summary>
        /// Gets an instance of the System slot capability.
        /// </summary>
        public IKtMPxiChassisSystemSlot SystemSlot
        {
            get { using (AcquireLock()) { CheckDisposed(); return systemSlot; } }
        }

        /// <summary>
        /// Gets the TemperatureSensors collection.
        /// </summary>
        public IKtMPxiChassisTemperatureSensorCollection TemperatureSensors
        {
            get { using (AcquireLock()) { CheckDisposed(); return temperatureSensors; } }
        }

        /// <summary>
        /// Gets the VoltageRails collection.
        /// </summary>
        public IKtMPxiChassisVoltageRailCollection VoltageRails
        {
            get { using (AcquireLock()) { CheckDisposed(); return voltageRails; } }
        }

        /// <summary>
        /// Gets an instance of the ReferenceClock capability.
        /// </summary>
        public IKtMPxiChassisReferenceClock ReferenceClock
        {
            get { using (AcquireLock()) { CheckDisposed(); return referenceClock; } }
        }

        /// <summary>
        /// Gets the FanTrays collection.
        /// </summary>
        public IKtMPxiChassisFanTrayCollection FanTrays
        {
            get { using (AcquireLock()) { CheckDisposed(); return fanTrays; } }
        }

        /// <summary>
        /// Gets an instance of the ExternalSignals capability.
        /// </summary>
        public IKtMPxiChassisExternalSignals ExternalSignals
        {
            get { using (AcquireLock()) { CheckDisposed(); return externalSignals; } }
        }

        /// <summary>
        /// Gets an instance of the Service capability.
        /// </summary>
        public IKtMPxiChassisService Service
        {
            get { using (AcquireLock()) { CheckDisposed(); return service; } }
        }

        /// <summary>
        /// Gets the PeripheralSlots collection.
        /// </summary>
        public IKtMPxiChassisPeripheralSlotCollection PeripheralSlots
        {
            get { using (AcquireLock()) { CheckDisposed(); return peripheralSlots; } }
        }
    }
}
