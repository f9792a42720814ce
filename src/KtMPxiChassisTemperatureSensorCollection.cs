/*
 * Holds the chassis temperature sensors as a repeated capability collection whose names come from
 * the fundamental wrapper at run time. InitNode binds the root driver and its wrapper.
 * GetDynamicRepCapNames asks the wrapper for the sensor count and then for each sensor name. The
 * explicit interface members expose the base indexer, the count and enumeration under the lock.
 * The Alarm property returns this same object, so the alarm members share its lock and fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ivi.Driver;
using ZennoVex.Nimbus;
using KtPxiCFamilyFundamentalWrapper;

namespace Keysight.KtMPxiChassis
{
    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/*' />
    internal sealed partial class KtMPxiChassisTemperatureSensorCollection : RepCapCollection<KtMPxiChassisTemperatureSensor>, IKtMPxiChassisTemperatureSensorCollection, IKtMPxiChassisTemperatureSensorCollectionAlarm 
    {
        /// <summary>
        /// Stays null until InitNode runs; both the name discovery and the alarm members call
        /// through it.
        /// </summary>
        KtPxiCFamilyFundamentalWrapper.KtPxiCFamilyFundamentalWrapper _FundWrapper;
        /// <summary>
        /// The root driver, which supplies temperatureIndex and builds the error messages.
        /// </summary>
        KtMPxiChassis _pxiChassisDriver;

        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Constructor[@name="DriverNode_String"]/*' />
        public KtMPxiChassisTemperatureSensorCollection(DriverNode parent, string repCapName) : base(parent, repCapName)
        {
        }

        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Method[@name="GetDynamicRepCapNames_String_IListString"]/*' />
        protected override void GetDynamicRepCapNames(string repCapName, IList<string> physicalNames)
        {
            int status = 0;
             
            // The loop initializer fixes i to the sensor count before the loop starts; for a count
            // of 3, j runs through 0, 1 and 2.
            for (int i = Convert.ToInt32(_FundWrapper.GetTemperatureSensorCount()), j = 0; j < i; j++)
            {
                string temp_name = "";
                status = _FundWrapper.GetTemperatureSensorName(Convert.ToUInt32(j), ref temp_name);
                // A sensor whose name query fails is skipped without an error, so a count of 3
                // with a failure at index 1 adds only two names.
                if (status == 0)
                {
                    physicalNames.Add(temp_name);	
                }
            }
            // The base method runs after the discovered names have been appended to physicalNames.
            base.GetDynamicRepCapNames(repCapName, physicalNames);
        }

        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Method[@name="InitNode"]/*' />
        internal override void InitNode()
        {
            // If Root is not a KtMPxiChassis, the cast throws InvalidCastException; the null check
            // below only catches a null Root.
            _pxiChassisDriver = (KtMPxiChassis)Root;     
            if (_pxiChassisDriver == null)
            {
                throw new KtMPxiChassisException("KtMPxiChassisDriver not found");
            }
            // Both fields are assigned before base.InitNode, so they are in place for any override
            // that the base initialization reaches.
            _FundWrapper = _pxiChassisDriver.FundWrapper;
            base.InitNode();
        }
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Body/*' />
    internal sealed partial class KtMPxiChassisTemperatureSensorCollection : IEnumerable<IKtMPxiChassisTemperatureSensor>
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Method[@name="GetEnumerator"]/*' />
        [DriverMethod]
        [NimbusCompilerModified]
        IEnumerator<IKtMPxiChassisTemperatureSensor> IEnumerable<IKtMPxiChassisTemperatureSensor>.GetEnumerator()
        {
            using (AcquireLock())
            {
                CheckDisposed();
                // EnumerateSensors is an iterator, so this call only creates the enumerator; the
                // loop body runs later as the caller advances it, after this lock has been
                // released.
                IEnumerator<IKtMPxiChassisTemperatureSensor> retVal = EnumerateSensors();
                PollInstrumentErrors();
                return retVal;
            }
        }

        private IEnumerator<IKtMPxiChassisTemperatureSensor> EnumerateSensors()
        {
            // Each item comes from the collection's non-generic enumeration and is cast, so an
            // element that does not implement the sensor interface throws InvalidCastException.
            foreach (object sensor in this)
            {
                yield return (IKtMPxiChassisTemperatureSensor)sensor;
            }
        }
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Header/*' />
    internal sealed partial class KtMPxiChassisTemperatureSensorCollection : IIviRepeatedCapabilityCollection<IKtMPxiChassisTemperatureSensor>
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Property[@name="INDEXER(String)"]/*' />
        [DriverProperty(SuppressPollInstrumentErrors=true)]
        IKtMPxiChassisTemperatureSensor IIviRepeatedCapabilityCollection<IKtMPxiChassisTemperatureSensor>.this[[NullAllowed] string name]
        {
            [NimbusCompilerModified]
            get
            {
                // Unlike the alarm members, this getter does not poll instrument errors.
                using (AcquireLock())
                {
                    CheckDisposed();
                    // this[name] binds to the class's own indexer inherited from the base, not to
                    // this explicit interface indexer, so it does not recurse.
                    IKtMPxiChassisTemperatureSensor retVal = this[name];
                    return retVal;
                }
            }
        }

        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Property[@name="Count"]/*' />
        [DriverProperty(SuppressPollInstrumentErrors=true)]
        int IIviRepeatedCapabilityCollection<IKtMPxiChassisTemperatureSensor>.Count
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // Count binds to the inherited property, not to this explicit implementation,
                    // so it does not recurse.
                    int retVal = Count;
                    return retVal;
                }
            }
        }
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Header/*' />
    internal sealed partial class KtMPxiChassisTemperatureSensorCollection : IKtMPxiChassisTemperatureSensorCollection
    {
        /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Property[@name="Alarm"]/*' />
        [DriverProperty(SuppressPollInstrumentErrors=true)]
        IKtMPxiChassisTemperatureSensorCollectionAlarm IKtMPxiChassisTemperatureSensorCollection.Alarm
        {
            [NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    CheckDisposed();
                    // The collection itself implements the alarm interface, so the caller gets
                    // this object back under another interface.
                    IKtMPxiChassisTemperatureSensorCollectionAlarm retVal = this;
                    return retVal;
                }
            }
        }
    }

    /// <include file='KtMPxiChassisDoc.xml' path='KtMPxiChassisDoc/Classes/Class[@name="KtMPxiChassisTemperatureSensorCollection"]/Header/*' />
    internal sealed partial class KtMPxiChassisTemperatureSensorCollection : IEnumerable
    {
    }
}
