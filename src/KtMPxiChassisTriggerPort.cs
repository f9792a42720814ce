/*
 * Models one chassis trigger port as a repeated capability. Each hardware property turns the
 * port's Index into the wrapper's port number by adding GetTriggerPortMinIndex. It then reads or
 * writes direction, drive type, connected bus segment, input destinations or output source through
 * the fundamental wrapper. The Input and Output views return this same object, so they share one
 * Index and one wrapper. Each wrapper access runs under the root's lock after a disposal check,
 * turns a nonzero status into a KtMPxiChassisException from the driver's error lookup, and polls
 * instrument errors only after all its calls succeed. InitNode must run first to set the wrapper.
 */
using System;
using Ivi.Driver;
using ZennoVex.Nimbus;
using KtPxiCFamilyFundamentalWrapper;

namespace Keysight.KtMPxiChassis
{
    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTriggerPort"]/*' />
    [PhysicalNames("", UseQualifiedNames=false)]
    internal sealed partial class KtMPxiChassisTriggerPort : RepCap, IKtMPxiChassisTriggerPort, IKtMPxiChassisTriggerPortInput, IKtMPxiChassisTriggerPortOutput
    {
        /// <summary>
        /// Taken from the root chassis in InitNode; every property that talks to the hardware calls
        /// through it, so none of them may run before InitNode.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        KtMPxiChassis _pxiChassisDriver;

     	/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTriggerPort"]/Constructor[@name=""]/*' />
        public KtMPxiChassisTriggerPort()
        {
        }

        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTriggerPort"]/Method[@name="InitNode"]/*' />
        internal override void InitNode()
        {
            // Root walks the parent chain up to the top node; the cast throws InvalidCastException
            // if that node is not a KtMPxiChassis.
            _pxiChassisDriver = (KtMPxiChassis)Root;
			if (_pxiChassisDriver == null)
			{
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");
			}
	      	_FundWrapper = _pxiChassisDriver.FundWrapper;
			// The wrapper is set before base.InitNode inits the child nodes, in the order they
			// were added.
			base.InitNode();
		}            
	}

	/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTriggerPort"]/Body/*' />
    internal sealed partial class KtMPxiChassisTriggerPort
    {
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTriggerPort"]/Header/*' />
    internal sealed partial class KtMPxiChassisTriggerPort : Ivi.Driver.IIviRepeatedCapabilityIdentification
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTriggerPort"]/Property[@name="Name"]/*' />
        [DriverProperty(SuppressPollInstrumentErrors=true)]
        string Ivi.Driver.IIviRepeatedCapabilityIdentification.Name
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Reads only the repeated capability's Name, so no wrapper call and no error
                    // poll happen here.
                    string retVal = Name;
                    return retVal;
                }
            }
        }
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]' />
    internal sealed partial class KtMPxiChassisTriggerPort : IKtMPxiChassisTriggerPort
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="DriveType"]/*' />
        [DriverProperty]
        Keysight.KtMPxiChassis.TriggerPortDriveType IKtMPxiChassisTriggerPort.DriveType
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
				{
					CheckDisposed();
					bool isOutput = false;
					uint coreIndex = (uint)Index;
					// The wrapper port number is Index plus GetTriggerPortMinIndex, recomputed on
					// each access; with a minimum of 1, Index 0 addresses port 1 and Index 2
					// addresses port 3.
					uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
					int status = 0;
					// Stays Input when the port is not an output, because the drive-type query
					// below is skipped for input ports.
					TriggerPortDriveType retVal = TriggerPortDriveType.Input;
					uint driveType = 0;
					string functionName = "TriggerPort_get_DriveType";

					// Direction is read first: only when it reports an output does the getter ask
					// for the output drive type, and a nonzero status here aborts before that
					// second call.
					status = _FundWrapper.GetTriggerPortDirection(coreIndex + minIndex, ref isOutput);
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					if (isOutput)
					{
						status = _FundWrapper.GetTriggerPortOutputDriveType(coreIndex + minIndex, ref driveType);
						if (status != 0)
						{
						    string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
							throw new KtMPxiChassisException(errorMessage);
						}
						// The raw drive type is cast to TriggerPortDriveType with no range check,
						// e.g. 2 becomes OpenDrain and a number outside 0-2 becomes an unnamed
						// enum value; Convert.ToInt32 throws OverflowException for a uint above
						// int.MaxValue.
						retVal = (TriggerPortDriveType)Convert.ToInt32(driveType);
					}
					// Errors are polled only once every wrapper call has succeeded; a thrown
					// status skips the poll.
					PollInstrumentErrors();
					return retVal;
				}
			}
			[NimbusCompilerModified]
			set
			{
				using (AcquireLock())
				{
					CheckDisposed();
					uint coreIndex = (uint)Index;
					uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
					int status = 0;
					string functionName = "TriggerPort_set_DriveType";

					bool isOutput = false;
					// Any value but Input means output, so PushPull and OpenDrain both set the
					// direction to output.
					if (value != TriggerPortDriveType.Input)
					{
						isOutput = true;
					}

					// Direction is set before the drive type, and if this call fails nothing else
					// is written; choosing Input makes only this one wrapper call.
					status = _FundWrapper.SetTriggerPortDirection(coreIndex + minIndex, isOutput);
					if (status != 0)
					{
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
						throw new KtMPxiChassisException(errorMessage);
					}

					if (isOutput)
					{
						// The enum goes to the wrapper as its number: PushPull sends 1 and
						// OpenDrain sends 2. If this call fails after the direction call
						// succeeded, the direction change already made is not undone.
						status = _FundWrapper.SetTriggerPortOutputDriveType(coreIndex + minIndex, (uint)value);
						if (status != 0)
						{
							string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
							throw new KtMPxiChassisException(errorMessage);
						}
					}
					PollInstrumentErrors();
				}
            }
        }

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="Input"]/*' />
        [DriverProperty(SuppressPollInstrumentErrors=true)]
        IKtMPxiChassisTriggerPortInput IKtMPxiChassisTriggerPort.Input
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Input and Output hand back this same object under another interface, so
                    // their members use this port's Index and wrapper.
                    IKtMPxiChassisTriggerPortInput retVal = this;
                    return retVal;
                }
            }
        }

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="Output"]/*' />
        [DriverProperty(SuppressPollInstrumentErrors=true)]
        IKtMPxiChassisTriggerPortOutput IKtMPxiChassisTriggerPort.Output
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Same object as Input; no wrapper call, so no error poll.
                    IKtMPxiChassisTriggerPortOutput retVal = this;
                    return retVal;
                }
            }
        }

        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="ConnectedBusSegment"]/*' />
        [DriverProperty]
        Keysight.KtMPxiChassis.TriggerSegment IKtMPxiChassisTriggerPort.ConnectedBusSegment
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    uint coreIndex = (uint)Index;
                    // Recomputed on each access, so no port number is cached between calls.
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
                    int busSegment = 0;
                    string functionName = "TriggerPort_get_ConnectedBusSegment";

                    status = _FundWrapper.GetPxiBusSegmentTriggerPortIsConnectedTo(coreIndex + minIndex, ref busSegment);
                    if (status != 0)
                    {
                        string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    // The cast does no range check: 1-4 map to Segment1-Segment4, and any other
                    // number returned becomes an unnamed TriggerSegment value.
                    TriggerSegment retVal = (TriggerSegment)busSegment;
                    PollInstrumentErrors();
                    return retVal;
                }
            }
            [NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
					string functionName = "TriggerPort_set_ConnectedBusSegment";

                    // The segment is passed as its number, e.g. Segment3 sends 3; value is not
                    // checked beforehand, so an undefined enum number reaches the wrapper as it
                    // is.
                    status = _FundWrapper.SetPxiBusSegmentTriggerPortIsConnectedTo(coreIndex + minIndex, (int)value);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    PollInstrumentErrors();
                }
            }
        }
    }

	/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]' />
    internal sealed partial class KtMPxiChassisTriggerPort : IKtMPxiChassisTriggerPortInput
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="Destination"]/*' />
        [DriverProperty]
        Keysight.KtMPxiChassis.Trigger IKtMPxiChassisTriggerPortInput.Destination
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int trigger = 0;
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
					string functionName = "TriggerPort_get_InputDestination";
                    // Destination uses wrapper segment 2 by default and segment 1 when the
                    // session's model string is exactly M9010A; Destination2 uses 3 and 2 in the
                    // same way.
                    uint busSegment = 2;

                    // The string comparison is ordinal and case-sensitive, so any other model
                    // string keeps the default segment.
                    if (Session.InstrumentModel == "M9010A")
                    {
                        busSegment = 1;
                    }

                    // The destinations come back as one int cast to the Trigger flags, so several
                    // lines can be set at once: 0x05 reads as PXITrigger0 | PXITrigger2.
                    status = _FundWrapper.GetTriggerPortInputDestinations(coreIndex + minIndex, busSegment, ref trigger);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    Trigger retVal = (Trigger)trigger;
                    PollInstrumentErrors();
                    return retVal;
                }
            }
            [NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
					string functionName = "TriggerPort_Set_InputDestination";
                    uint busSegment = 2;

                    if (Session.InstrumentModel == "M9010A")
                    {
                        busSegment = 1;
                    }

                    // The Trigger flags are written as their int value, e.g. PXITrigger1 |
                    // PXITrigger3 sends 0x0A and None sends 0.
                    status = _FundWrapper.SetTriggerPortInputDestinations(coreIndex + minIndex, busSegment, (int)value);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    PollInstrumentErrors();
                }

            }
        }

		/// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="Destination2"]/*' />
        [DriverProperty]
        Keysight.KtMPxiChassis.Trigger IKtMPxiChassisTriggerPortInput.Destination2
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int trigger = 0;
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
					string functionName = "TriggerPort_get_InputDestination2";
                    // Same steps as Destination, one segment number higher: 3 normally, 2 for the
                    // M9010A model string.
                    uint busSegment = 3;

                    if (Session.InstrumentModel == "M9010A")
                    {
                        busSegment = 2;
                    }

                    status = _FundWrapper.GetTriggerPortInputDestinations(coreIndex + minIndex, busSegment, ref trigger);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    Trigger retVal = (Trigger)trigger;
                    PollInstrumentErrors();
                    return retVal;
                }
            }
            [NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
					string functionName = "TriggerPort_Set_InputDestination2";
                    uint busSegment = 3;

                    if (Session.InstrumentModel == "M9010A")
                    {
                        busSegment = 2;
                    }

                    // Writes through the same wrapper call as Destination, differing only in the
                    // segment number.
                    status = _FundWrapper.SetTriggerPortInputDestinations(coreIndex + minIndex, busSegment, (int)value);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    PollInstrumentErrors();
                }

            }
        }
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]' />
    internal sealed partial class KtMPxiChassisTriggerPort : IKtMPxiChassisTriggerPortOutput
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@id="KtMPxiChassisTriggerPort1.0"]/Property[@name="Source"]/*' />
        [DriverProperty]
        Keysight.KtMPxiChassis.Trigger IKtMPxiChassisTriggerPortOutput.Source
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    int trigger = 0;
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
                    int status = 0;
					string functionName = "TriggerPort_get_OutputSource";
					
                    int busSegment = 0;
                    // Unlike the input destinations, which use fixed segment numbers, the output
                    // source is read on the segment the port is connected to now, so changing
                    // ConnectedBusSegment changes which source this getter reports.
                    status = _FundWrapper.GetPxiBusSegmentTriggerPortIsConnectedTo(coreIndex + minIndex, ref busSegment);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    // A connected segment of 4 is looked up as segment 3, so segments 3 and 4
                    // share one output-source entry; other numbers pass unchanged, e.g. 2 stays 2.
                    if (busSegment == 4)
                        busSegment = 3;

                    status = _FundWrapper.GetTriggerPortOutputSources(coreIndex + minIndex, (uint)busSegment, ref trigger);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    // The returned int is taken as Trigger flags, as in Destination.
                    Trigger retVal = (Trigger)trigger;
                    PollInstrumentErrors();
                    return retVal;
                }
            }
            [NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    uint coreIndex = (uint)Index;
                    uint minIndex = _FundWrapper.GetTriggerPortMinIndex();
					int status = 0;
					string functionName = "TriggerPort_Set_OutputSource";

					int busSegment = 0;
					// The setter repeats the getter's lookup, so a write lands on the segment
					// connected at the time of the call, and a read sees it only while that
					// segment, or its 3/4 pair, is connected.
					status = _FundWrapper.GetPxiBusSegmentTriggerPortIsConnectedTo(coreIndex + minIndex, ref busSegment);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    // Same 4-to-3 mapping as the getter, so both sides address the same wrapper
                    // segment.
                    if (busSegment == 4)
                        busSegment = 3;

                    status = _FundWrapper.SetTriggerPortOutputSources(coreIndex + minIndex, (uint)busSegment, (int)value);
                    if (status != 0)
                    {
						string errorMessage = _pxiChassisDriver.lookupInstrumentError(status, functionName, false);
                        throw new KtMPxiChassisException(errorMessage);
                    }

                    PollInstrumentErrors();
                }
            }
        }
    }
}
