/*
 * xUnit tests that open chassis through Chassis.Open and check each capability area against the
 * in-memory chassis that the wrapper stub simulates. The areas are identification, the self-test
 * queue, system slot links, the reference clock and its alarm, clock output, trigger ports and
 * their routing, and the service flash. Each test opens its own chassis with a using declaration,
 * so no state carries from one test to the next. The expected values are the stub's fixed tables
 * and defaults, so changing those tables means changing these expectations.
 */
using System;
using System.Linq;
using Xunit;

namespace Keysight.KtMPxiChassis.Tests
{
    public class CapabilityTests
    {
        [Fact]
        public void SystemIdentification()
        {
            using var first = Chassis.Open();
            using var second = Chassis.Open(resource: "PXI0::CHASSIS2::BACKPLANE::INSTR");
            // The stub parses the chassis number from the CHASSIS<m> part of the resource and
            // builds the serial number as SIM plus that number padded to seven digits. Chassis 1
            // and 2 therefore give SIM0000001 and SIM0000002, which is why the serial numbers must
            // differ.
            Assert.Equal(1, first.System.ChassisNumber);
            Assert.Equal(2, second.System.ChassisNumber);
            Assert.NotEmpty(first.System.SerialNumber);
            Assert.NotEqual(first.System.SerialNumber, second.System.SerialNumber);
            Assert.True(first.System.Uptime >= 0);
        }

        [Fact]
        public void SystemIdentify()
        {
            using var chassis = Chassis.Open();
            Assert.False(chassis.System.Identify);
            chassis.System.Identify = true;
            Assert.True(chassis.System.Identify);
            chassis.System.Identify = false;
            Assert.False(chassis.System.Identify);
        }

        [Fact]
        public void SystemSelfTestQueue()
        {
            using var chassis = Chassis.Open();
            // The stub's self-test queue starts empty, and an empty queue still answers with code
            // 0 and the "No error" text. Both query overloads are checked so that each one passes
            // that answer through.
            Assert.Equal(0, chassis.System.SelfTestErrorCount);
            chassis.System.SelfTestErrorQuery(out int code);
            Assert.Equal(0, code);
            chassis.System.SelfTestErrorQuery(out code, out string message);
            Assert.Equal(0, code);
            Assert.Equal("No error", message);
        }

        [Fact]
        public void SystemSupportedInstrumentInformation()
        {
            using var chassis = Chassis.Open("M9018A", "PXI1::CHASSIS3::BACKPLANE::INSTR");
            // Expects a single entry joining model, serial number and chassis number with commas.
            // The chassis number here is 3, taken from the resource string.
            Assert.Equal(new[] { "M9018A," + chassis.System.SerialNumber + ",3" }, chassis.System.GetSupportedInstrumentInformation());
        }

        [Fact]
        public void SystemSlotLink()
        {
            using var chassis = Chassis.Open();
            Assert.Equal("4x4", chassis.SystemSlot.PCIeLink);
            Assert.Equal(1, chassis.SystemSlot.PCIeLinkMode);
        }

        [Fact]
        public void SystemSlotNegotiatedLinks()
        {
            using var chassis = Chassis.Open();
            var links = chassis.SystemSlot.PCIeNegotiatedLinks;
            // The stub has four system-slot link rows, numbered from 1. Row 1 holds speed 3 and
            // width 4, which is expected as Gen3 by 4. Row 4 holds 1 and 1, which is expected as
            // Gen1 by 1.
            Assert.Equal(new[] { "LINK1", "LINK2", "LINK3", "LINK4" }, links.Select(link => link.Name));
            Assert.Equal(PCIeLinkSpeed.Gen3, links["LINK1"].Speed);
            Assert.Equal(4, links["LINK1"].Width);
            Assert.Equal(PCIeLinkSpeed.Gen1, links["LINK4"].Speed);
            Assert.Equal(1, links["LINK4"].Width);
        }

        [Fact]
        public void ReferenceClockSource()
        {
            using var chassis = Chassis.Open();
            var clock = chassis.ReferenceClock;
            Assert.Equal(RefClockSource.Internal, clock.Source);
            // The stub reports phase lock when the source is 0 or auto-selection is on. The
            // default source 0 reads as Internal, so the clock starts locked.
            Assert.True(clock.IsPhaseLocked);
            clock.Source = RefClockSource.External;
            Assert.Equal(RefClockSource.External, clock.Source);
            // With the External source and auto off, nothing holds the lock. Turning auto on
            // afterwards restores the lock without changing the source.
            Assert.False(clock.IsPhaseLocked);
            clock.SourceAuto = true;
            Assert.True(clock.SourceAuto);
            Assert.True(clock.IsPhaseLocked);
            clock.SourceAuto = false;
            Assert.False(clock.SourceAuto);
        }

        [Fact]
        public void ReferenceClockAlarm()
        {
            using var chassis = Chassis.Open();
            var clock = chassis.ReferenceClock;
            clock.Alarm.Enabled = true;
            Assert.True(clock.Alarm.Enabled);
            // The clock alarm is the last entry of the stub's alarm table. Its reading counts as
            // out of range only while phase lock is lost.
            Assert.False(clock.Alarm.Occurred);
            clock.Source = RefClockSource.External;
            Assert.True(clock.Alarm.Occurred);
            // Sensor readings of 28.5 to 33.5 stay below the default over-temperature threshold of
            // 50, so the temperature alarm must not fire alongside the clock alarm.
            Assert.False(chassis.TemperatureSensors.Alarm.Occurred);
            clock.Source = RefClockSource.Internal;
            // The alarm latched when it was read while the clock was unlocked. It stays set after
            // returning to Internal until Clear is called.
            Assert.True(clock.Alarm.Occurred);
            clock.Alarm.Clear();
            Assert.False(clock.Alarm.Occurred);
            clock.Alarm.Enabled = false;
            clock.Source = RefClockSource.External;
            Assert.False(clock.Alarm.Enabled);
            // A disabled alarm neither latches nor reports, even while the clock is unlocked.
            Assert.False(clock.Alarm.Occurred);
        }

        [Fact]
        public void ExternalClockOutput()
        {
            using var chassis = Chassis.Open();
            chassis.ExternalSignals.ClockOutputEnabled = true;
            Assert.True(chassis.ExternalSignals.ClockOutputEnabled);
            chassis.ExternalSignals.ClockOutputEnabled = false;
            Assert.False(chassis.ExternalSignals.ClockOutputEnabled);
        }

        [Fact]
        public void TriggerPorts()
        {
            using var chassis = Chassis.Open();
            var ports = chassis.ExternalSignals.TriggerPorts;
            Assert.Equal(new[] { "TRIG1", "TRIG2" }, ports.Select(port => port.Name));
            Assert.Equal(1, ports.ConnectedPXITriggerBusSegment);

            ports["TRIG2"].DriveType = TriggerPortDriveType.OpenDrain;
            Assert.Equal(TriggerPortDriveType.OpenDrain, ports["TRIG2"].DriveType);
            // Each stub port starts at drive type 1, which is expected to read back as Input.
            // TRIG1 staying Input shows that settings are kept per port.
            Assert.Equal(TriggerPortDriveType.Input, ports["TRIG1"].DriveType);
            ports["TRIG2"].DriveType = TriggerPortDriveType.Input;
            Assert.Equal(TriggerPortDriveType.Input, ports["TRIG2"].DriveType);

            ports["TRIG2"].ConnectedBusSegment = TriggerSegment.Segment3;
            Assert.Equal(TriggerSegment.Segment3, ports["TRIG2"].ConnectedBusSegment);
            Assert.Equal(TriggerSegment.Segment1, ports["TRIG1"].ConnectedBusSegment);
        }

        [Fact]
        public void TriggerPortRouting()
        {
            // The loop includes an M9010A, which has only two bus segments. Routing that stays
            // within the first two segments must work on both models.
            foreach (string model in new[] { null, "M9010A" })
            {
                using var chassis = Chassis.Open(model);
                var port = chassis.ExternalSignals.TriggerPorts["TRIG1"];
                port.Input.Destination = Trigger.PXITrigger0 | Trigger.PXITrigger3;
                port.Input.Destination2 = Trigger.PXITrigger7;
                Assert.Equal(Trigger.PXITrigger0 | Trigger.PXITrigger3, port.Input.Destination);
                Assert.Equal(Trigger.PXITrigger7, port.Input.Destination2);
                Assert.Equal(Trigger.None, chassis.ExternalSignals.TriggerPorts["TRIG2"].Input.Destination);
            }

            using var routed = Chassis.Open();
            var output = routed.ExternalSignals.TriggerPorts["TRIG2"];
            output.ConnectedBusSegment = TriggerSegment.Segment2;
            output.Output.Source = Trigger.PXITrigger5;
            Assert.Equal(Trigger.PXITrigger5, output.Output.Source);
            output.ConnectedBusSegment = TriggerSegment.Segment1;
            // Routing is stored per bus segment. After moving the port back to Segment1, the
            // source set on Segment2 is no longer visible, and the untouched segment-1 entry reads
            // 0, which is None.
            Assert.Equal(Trigger.None, output.Output.Source);
        }

        [Fact]
        public void TriggerSegmentTheChassisLacksThrows()
        {
            using var chassis = Chassis.Open();
            var port = chassis.ExternalSignals.TriggerPorts["TRIG1"];
            // Segment 4 lies beyond the three segments of the default model, so the stub returns a
            // parameter 2 error. The exception message is expected to name the failing accessor.
            var error = Assert.Throws<KtMPxiChassisException>(() => port.ConnectedBusSegment = TriggerSegment.Segment4);
            Assert.Contains("TriggerPort_set_ConnectedBusSegment", error.Message);
            // The refused write must leave the earlier segment in place.
            Assert.Equal(TriggerSegment.Segment1, port.ConnectedBusSegment);

            using var smallChassis = Chassis.Open("M9010A");
            var smallPort = smallChassis.ExternalSignals.TriggerPorts["TRIG1"];
            // An M9010A has only two segments, so Segment3 is refused there, although the default
            // model accepts it.
            Assert.Throws<KtMPxiChassisException>(() => smallPort.ConnectedBusSegment = TriggerSegment.Segment3);
        }

        [Fact]
        public void FlashSerialNumber()
        {
            using var chassis = Chassis.Open();
            var flash = chassis.Service.Resource.Flash;
            flash.SerialNumber = "MY12345678";
            Assert.Equal("MY12345678", flash.SerialNumber);
            // The manufacturing number is expected to read the same flash serial number that was
            // just set.
            Assert.Equal("MY12345678", flash.ManufacturingNumber);
        }

        [Fact]
        public void FlashClear()
        {
            using var chassis = Chassis.Open();
            var flash = chassis.Service.Resource.Flash;
            flash.Clear();
            // Clearing resets the flash serial number to the stub's cleared value, which both
            // properties then report.
            Assert.Equal("0.0000000000", flash.SerialNumber);
            Assert.Equal("0.0000000000", flash.ManufacturingNumber);
        }

        [Fact]
        public void FlashWriteIsRefused()
        {
            using var chassis = Chassis.Open();
            string saved = chassis.System.SerialNumber;
            var flash = chassis.Service.Resource.Flash;
            flash.SerialNumber = "MY12345678";
            var refused = Assert.Throws<KtMPxiChassisException>(() => flash.Write("any authorization"));
            Assert.Contains("Flash_Write", refused.Message);
            // The stub keeps the system serial number apart from the flash serial number. Neither
            // setting the flash serial nor the refused write changes what System.SerialNumber
            // reports.
            Assert.Equal(saved, chassis.System.SerialNumber);
        }
    }
}
