/*
 * Exercises the chassis driver against a simulated instrument by opening a session through the
 * Chassis helper and checking the simulation's fixed readings and the alarm setters. The helper
 * sets KTPXIC_SIMULATED_MODEL only while the constructor runs and then clears it, so a model
 * chosen by one test does not reach the next. That variable is shared by the whole process, which
 * is why the assembly attribute turns off parallel test runs.
 */
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Keysight.KtMPxiChassis.Tests
{
    internal static class Chassis
    {
        internal const string Resource = "PXI0::CHASSIS1::BACKPLANE::INSTR";

        internal static KtMPxiChassis Open(string model = null, string resource = Resource)
        {
            // A null model removes the variable, so Open() with no argument runs without a model
            // override.
            Environment.SetEnvironmentVariable("KTPXIC_SIMULATED_MODEL", model);
            try
            {
                return new KtMPxiChassis(resource);
            }
            finally
            {
                // This runs even when the constructor throws, as it does for M9999A, so a failed
                // open still clears the variable.
                Environment.SetEnvironmentVariable("KTPXIC_SIMULATED_MODEL", null);
            }
        }
    }

    public class DriverTests
    {
        [Fact]
        public void OpenAndDispose()
        {
            var chassis = Chassis.Open();
            var sensors = chassis.TemperatureSensors;
            Assert.Equal(3, sensors.Count);
            chassis.Dispose();
            // After Dispose, the session and child objects fetched before it, such as this sensor
            // list, throw ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => chassis.System);
            Assert.Throws<ObjectDisposedException>(() => sensors.First().Temperature);

            Assert.Throws<KtMPxiChassisException>(() => Chassis.Open("M9999A"));
            // The refusal message must contain "Resource not found" for a GPIB resource string.
            var refused = Assert.Throws<KtMPxiChassisException>(() => Chassis.Open(resource: "GPIB0::7::INSTR"));
            Assert.Contains("Resource not found", refused.Message);
            Chassis.Open("M9018A").Dispose();
        }

        [Fact]
        public void TemperatureSensorsAndAlarm()
        {
            using var chassis = Chassis.Open();
            var sensors = chassis.TemperatureSensors;
            Assert.Equal(new[] { "TEMP1", "TEMP2", "TEMP3" }, sensors.Select(sensor => sensor.Name));
            Assert.Equal(new[] { 28.5, 31.0, 33.5 }, sensors.Select(sensor => sensor.Temperature));
            // Lookup by name ignores case, so "temp2" finds TEMP2.
            Assert.Equal(31.0, sensors["temp2"].Temperature);

            var alarm = sensors.Alarm;
            // The readings are 28.5, 31.0 and 33.5, so a limit of 30 is exceeded, but no alarm is
            // raised while the alarm is disabled.
            alarm.Configure(false, 30);
            Assert.False(alarm.Enabled);
            Assert.Equal(30, alarm.MaxTemperature);
            Assert.False(alarm.Occurred);
            alarm.Enabled = true;
            Assert.True(alarm.Occurred);
            // Raising the limit to 60 does not reset Occurred; the flag stays latched until Clear.
            alarm.MaxTemperature = 60;
            Assert.True(alarm.Occurred);
            alarm.Clear();
            Assert.False(alarm.Occurred);
            // 33 is below the 33.5 reading, so enabling the alarm through Configure sets Occurred
            // again at once.
            alarm.Configure(true, 33);
            Assert.True(alarm.Enabled);
            Assert.True(alarm.Occurred);
        }

        [Fact]
        public void VoltageRailsAndAlarm()
        {
            using var chassis = Chassis.Open();
            var rails = chassis.VoltageRails;
            Assert.Equal(new[] { "+3.3V", "+5V", "+12V", "-12V", "+5VAUX" }, rails.Select(rail => rail.Name));
            // The reading is -11.96 and the expected value is -12.0, so the two are separate
            // properties.
            Assert.Equal(-11.96, rails["-12V"].Voltage);
            Assert.Equal(-12.0, rails["-12V"].ExpectedVoltage);
            Assert.Equal(3.3, rails["+3.3V"].ExpectedVoltage);

            var alarm = rails["+12V"].Alarm;
            alarm.Configure(true, 11.5, 12.5);
            Assert.True(alarm.Enabled);
            Assert.Equal(11.5, alarm.LowerLimit);
            Assert.Equal(12.5, alarm.UpperLimit);
            Assert.False(alarm.Occurred);
            // A limit of 12.0 trips the alarm, so the simulated +12V reading is above 12.0, yet
            // still inside 11.5 to 12.5.
            alarm.UpperLimit = 12.0;
            Assert.True(alarm.Occurred);
            // Each rail has its own alarm; tripping +12V leaves +5V clear.
            Assert.False(rails["+5V"].Alarm.Occurred);
            alarm.UpperLimit = 13.0;
            Assert.True(alarm.Occurred);
            alarm.Clear();
            Assert.False(alarm.Occurred);

            alarm.Configure(false, 11.0, 12.0);
            Assert.False(alarm.Enabled);
            Assert.Equal(11.0, alarm.LowerLimit);
            Assert.Equal(12.0, alarm.UpperLimit);
            Assert.False(alarm.Occurred);
            // This check rounds to six decimal places, so a tiny floating-point error in the
            // stored limit still passes.
            Assert.Equal(4.5, rails["+5V"].Alarm.LowerLimit, 6);
        }

        [Fact]
        public void FanTraysFansAndControl()
        {
            using var chassis = Chassis.Open();
            Assert.Equal(new[] { "FAN_TRAY1", "FAN_TRAY2" }, chassis.FanTrays.Select(tray => tray.Name));
            var fans = chassis.FanTrays["FAN_TRAY2"].Fans;
            Assert.Equal(new[] { "FAN1", "FAN2", "FAN3" }, fans.Select(fan => fan.Name));
            Assert.Equal(new[] { 2600, 2650, 2700 }, fans.Select(fan => fan.RPM));
            Assert.Equal(2400, chassis.FanTrays["FAN_TRAY1"].Fans["FAN1"].RPM);

            var control = chassis.FanTrays.Control;
            Assert.True(control.Auto);
            control.MaxRPMTemperature = 55;
            Assert.Equal(55, control.MaxRPMTemperature);
        }

        [Fact]
        public void FanTrayAlarm()
        {
            using var chassis = Chassis.Open();
            var alarm = chassis.FanTrays["FAN_TRAY2"].Fans.Alarm;
            var otherTray = chassis.FanTrays["FAN_TRAY1"].Fans.Alarm;
            // 2620 is above FAN1's 2600 RPM on this tray, so the alarm trips.
            alarm.Configure(true, 2620);
            Assert.True(alarm.Enabled);
            Assert.Equal(2620, alarm.MinRPM);
            Assert.True(alarm.Occurred);
            // The other tray keeps its 1000 RPM minimum, and its slowest fan at 2400 RPM stays
            // above it.
            Assert.Equal(1000, otherTray.MinRPM);
            Assert.False(otherTray.Occurred);

            // Dropping the minimum below every fan speed does not reset the latched flag.
            alarm.MinRPM = 2000;
            Assert.True(alarm.Occurred);
            alarm.Clear();
            Assert.False(alarm.Occurred);

            alarm.Configure(false, 3000);
            Assert.False(alarm.Enabled);
            Assert.Equal(3000, alarm.MinRPM);
            Assert.False(alarm.Occurred);
        }

        [Fact]
        public void PeripheralSlots()
        {
            using var chassis = Chassis.Open();
            var slots = chassis.PeripheralSlots;
            // Seventeen slots, named SLOT2 through SLOT18.
            Assert.Equal(17, slots.Count);
            Assert.Equal("SLOT2", slots.First().Name);
            Assert.Equal("SLOT18", slots.Last().Name);

            var withModule = slots["SLOT6"];
            Assert.Equal(PCIeLinkSpeed.Gen3, withModule.PCIeMaximumLinkSpeed);
            Assert.Equal(8, withModule.PCIeMaximumLinkWidth);
            Assert.Equal(PCIeLinkSpeed.Gen3, withModule.PCIeNegotiatedLinkSpeed);
            // The module negotiated x4 on a slot that allows x8.
            Assert.Equal(4, withModule.PCIeNegotiatedLinkWidth);

            var empty = slots["SLOT12"];
            Assert.Equal(PCIeLinkSpeed.Gen2, empty.PCIeMaximumLinkSpeed);
            Assert.Equal(4, empty.PCIeMaximumLinkWidth);
            // An empty slot reports no negotiated speed and a width of 0, but still gives its
            // maximums.
            Assert.Equal(PCIeLinkSpeed.None, empty.PCIeNegotiatedLinkSpeed);
            Assert.Equal(0, empty.PCIeNegotiatedLinkWidth);
        }

        [Fact]
        public void UnknownNameAndNegativeMinRpmThrow()
        {
            using var chassis = Chassis.Open();
            var unknown = Assert.Throws<ArgumentException>(() => chassis.VoltageRails["+48V"]);
            Assert.Contains("+48V", unknown.Message);

            var alarm = chassis.FanTrays["FAN_TRAY1"].Fans.Alarm;
            // A negative minimum raises OverflowException, and the stored 1000 is left unchanged.
            Assert.Throws<OverflowException>(() => alarm.MinRPM = -1);
            Assert.Equal(1000, alarm.MinRPM);
        }
    }
}
