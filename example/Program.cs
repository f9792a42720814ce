// Opens the chassis, prints every element of every capability, and closes it.
using System;
using Keysight.KtMPxiChassis;

// The using block disposes the driver at its end, which closes the chassis. The constructor throws
// before the block runs if the resource cannot be opened or names a model the driver does not
// support.
using (var chassis = new KtMPxiChassis("PXI0::CHASSIS1::BACKPLANE::INSTR"))
{
    var system = chassis.System;
    // Each property read here is a separate chassis query. Uptime is in seconds, and F3 prints it
    // with three decimals.
    Console.WriteLine($"Serial number {system.SerialNumber}, chassis {system.ChassisNumber}, uptime {system.Uptime:F3} s, self-test errors {system.SelfTestErrorCount}");
    // Each returned string joins one installed chassis's model, serial number and chassis number
    // with commas.
    foreach (string information in system.GetSupportedInstrumentInformation())
        Console.WriteLine($"Installed: {information}");

    foreach (var sensor in chassis.TemperatureSensors)
        Console.WriteLine($"Temperature sensor {sensor.Name}: {sensor.Temperature} C");
    foreach (var rail in chassis.VoltageRails)
        Console.WriteLine($"Voltage rail {rail.Name}: {rail.Voltage} V (expected {rail.ExpectedVoltage} V)");
    foreach (var tray in chassis.FanTrays)
        foreach (var fan in tray.Fans)
            Console.WriteLine($"Fan tray {tray.Name} fan {fan.Name}: {fan.RPM} RPM");
    // FanTrays is read twice on this line, and each read takes the driver lock again and checks
    // disposal.
    Console.WriteLine($"Fan control: Auto {chassis.FanTrays.Control.Auto}, MaxRPMTemperature {chassis.FanTrays.Control.MaxRPMTemperature} C");

    foreach (var slot in chassis.PeripheralSlots)
        Console.WriteLine($"Peripheral slot {slot.Name}: maximum {slot.PCIeMaximumLinkSpeed} x{slot.PCIeMaximumLinkWidth}, negotiated {slot.PCIeNegotiatedLinkSpeed} x{slot.PCIeNegotiatedLinkWidth}");
    Console.WriteLine($"System slot: PCIe link {chassis.SystemSlot.PCIeLink}, mode {chassis.SystemSlot.PCIeLinkMode}");
    foreach (var link in chassis.SystemSlot.PCIeNegotiatedLinks)
        Console.WriteLine($"System slot link {link.Name}: {link.Speed} x{link.Width}");

    // clock holds the node that the driver built once in its constructor, so each read below
    // queries the chassis again rather than a snapshot.
    var clock = chassis.ReferenceClock;
    Console.WriteLine($"Reference clock: source {clock.Source}, SourceAuto {clock.SourceAuto}, phase locked {clock.IsPhaseLocked}");
    Console.WriteLine($"Clock output enabled: {chassis.ExternalSignals.ClockOutputEnabled}");
    foreach (var port in chassis.ExternalSignals.TriggerPorts)
        Console.WriteLine($"Trigger port {port.Name}: {port.DriveType}, connected to {port.ConnectedBusSegment}");
}
