/*
 * Stand-in for the chassis vendor's wrapper library of the PXIe chassis hardware, which cannot be
 * had here. It simulates one chassis in memory: two fan trays of three fans, three temperature
 * sensors, five power rails, an alarm table, two trigger ports, three trigger bus segments (two on
 * an M9010A), peripheral slots 2 to 18 and four system-slot links. Settings are kept per element
 * and read back as written; an element the chassis lacks or a value out of its range gives an
 * error status. Alarms latch when they are read while their reading is out of range.
 * Open accepts PXI<n>::CHASSIS<m>::BACKPLANE::INSTR; the model is M9019A, or the environment
 * variable KTPXIC_SIMULATED_MODEL when that is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Keysight.KtPxiC;

namespace Keysight.KtPxiC
{
    /// <summary>
    /// Status codes of the chassis wrapper.
    /// </summary>
    public static class KtPxiCConstants
    {
        public const int VI_SUCCESS = 0;
        public const int VI_ERROR_PARAMETER1 = unchecked((int)0xBFFC0001);
        public const int VI_ERROR_PARAMETER2 = unchecked((int)0xBFFC0002);
        public const int VI_ERROR_PARAMETER3 = unchecked((int)0xBFFC0003);
        public const int VI_ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011);
        public const int VI_ERROR_WRITE_REFUSED = unchecked((int)0xBFFA4001);
    }
}

namespace KtPxiCFamilyFundamentalWrapper
{
    /// <summary>
    /// A simulated chassis behind the wrapper's calls.
    /// </summary>
    public class KtPxiCFamilyFundamentalWrapper
    {
        const int Success = KtPxiCConstants.VI_SUCCESS;
        const int BadParameter1 = KtPxiCConstants.VI_ERROR_PARAMETER1;
        const int BadParameter2 = KtPxiCConstants.VI_ERROR_PARAMETER2;
        const int BadParameter3 = KtPxiCConstants.VI_ERROR_PARAMETER3;
        const string ClearedSerialNumber = "0.0000000000";

        static readonly Dictionary<int, string> ErrorTexts = new Dictionary<int, string>
        {
            { Success, "No error" },
            { BadParameter1, "Parameter 1 out of range: the chassis has no such element" },
            { BadParameter2, "Parameter 2 out of range" },
            { BadParameter3, "Parameter 3 out of range" },
            { KtPxiCConstants.VI_ERROR_RSRC_NFOUND, "Resource not found: expected PXI<n>::CHASSIS<m>::BACKPLANE::INSTR" },
            { KtPxiCConstants.VI_ERROR_WRITE_REFUSED, "Flash write refused: authorization not accepted" },
        };

        static readonly string[] RailNames = { "+3.3V", "+5V", "+12V", "-12V", "+5VAUX" };
        static readonly double[] RailExpected = { 3.3, 5.0, 12.0, -12.0, 5.0 };
        /// <summary>
        /// These rail, sensor and fan values are fixed constants in this stub and never change. The
        /// real wrapper measures them on the chassis, so alarms here can only trip by moving a
        /// threshold or a setting, never by a reading drifting.
        /// </summary>
        static readonly double[] RailReadings = { 3.31, 5.02, 12.05, -11.96, 4.98 };
        static readonly double[] SensorReadings = { 28.5, 31.0, 33.5 };
        static readonly uint[,] FanSpeeds = { { 2400, 2450, 2500 }, { 2600, 2650, 2700 } };
        static readonly int[,] LinkFigures = { { 3, 4 }, { 2, 4 }, { 0, 0 }, { 1, 1 } };
        const uint FirstSlot = 2, LastSlot = 18;
        const uint MaxTemperature = 100, MaxFanRpm = 10000;

        string model, serialNumber, flashSerialNumber;
        int chassisNumber, busSegments;
        Stopwatch uptime;
        bool identify, clockOutput, refClockAuto;
        int refClockSource;
        uint overTempThreshold = 50, thermostatSetpoint = 40;
        readonly uint[] fanMinRpm = { 1000, 1000 };
        readonly bool[] fanAlarmEnabled = { true, true }, fanAlarmLatched = new bool[2];
        readonly double[,] railLimits = new double[5, 2];
        readonly bool[] alarmEnabled, alarmLatched;
        readonly List<string> alarmNames = new List<string>(RailNames) { "Temperature", "Reference Clock" };
        readonly bool[] portIsOutput = new bool[2];
        readonly uint[] portDriveType = { 1, 1 };
        readonly int[] portSegment = { 1, 1 };
        readonly int[,] inputDestinations = new int[2, 4], outputSources = new int[2, 4];
        readonly Queue<KeyValuePair<int, string>> selfTestErrors = new Queue<KeyValuePair<int, string>>();
        readonly Queue<KeyValuePair<int, string>> pendingErrors = new Queue<KeyValuePair<int, string>>();

        public KtPxiCFamilyFundamentalWrapper()
        {
            alarmEnabled = new bool[alarmNames.Count];
            alarmLatched = new bool[alarmNames.Count];
            for (int i = 0; i < alarmNames.Count; i++)
                alarmEnabled[i] = true;
            for (int rail = 0; rail < RailNames.Length; rail++)
            {
                railLimits[rail, 0] = Math.Min(RailExpected[rail] * 0.9, RailExpected[rail] * 1.1);
                railLimits[rail, 1] = Math.Max(RailExpected[rail] * 0.9, RailExpected[rail] * 1.1);
            }
        }

        // Reads a value of an element the chassis has; any other element gives a parameter 1 error.
        static int Read<T>(bool exists, ref T target, Func<T> value)
        {
            if (!exists)
                return BadParameter1;
            target = value();
            return Success;
        }

        // Stores a setting of an element the chassis has, when the value is in the chassis's range.
        static int Write(bool exists, bool valueInRange, Action store, int rangeError = BadParameter2)
        {
            if (!exists)
                return BadParameter1;
            if (!valueInRange)
                return rangeError;
            store();
            return Success;
        }

        // ---- session ----

        public int Open(string resourceName)
        {
            Match match = Regex.Match(resourceName ?? "", @"^PXI\d+::CHASSIS(\d+)::BACKPLANE::INSTR$", RegexOptions.IgnoreCase);
            if (!match.Success)
                return KtPxiCConstants.VI_ERROR_RSRC_NFOUND;
            chassisNumber = int.Parse(match.Groups[1].Value);
            // In this stub the model comes only from the KTPXIC_SIMULATED_MODEL environment
            // variable, defaulting to M9019A. The real wrapper reports the model of the chassis
            // that was opened. The bus segment count follows from the model: two on an M9010A,
            // three otherwise.
            model = Environment.GetEnvironmentVariable("KTPXIC_SIMULATED_MODEL") ?? "M9019A";
            busSegments = model == "M9010A" ? 2 : 3;
            serialNumber = flashSerialNumber = "SIM" + chassisNumber.ToString("D7");
            uptime = Stopwatch.StartNew();
            return Success;
        }

        public int Close() { uptime = null; return Success; }
        public int GetModel(ref string model) { model = this.model; return Success; }
        public int GetErrorMessage(int status, ref string message) { return ErrorTexts.TryGetValue(status, out message) ? Success : BadParameter1; }
        public int GetPendingError(ref int code, ref string message) { return Dequeue(pendingErrors, ref code, ref message); }

        int Dequeue(Queue<KeyValuePair<int, string>> queue, ref int code, ref string message)
        {
            KeyValuePair<int, string> entry = queue.Count > 0 ? queue.Dequeue() : new KeyValuePair<int, string>(0, ErrorTexts[Success]);
            code = entry.Key;
            message = entry.Value;
            return Success;
        }

        // ---- system ----

        public int GetSerialNumber(ref string serial) { serial = serialNumber; return Success; }
        public int GetUptime(ref double seconds) { seconds = uptime.Elapsed.TotalSeconds; return Success; }
        public int GetSelfTestErrorCount(ref uint count) { count = (uint)selfTestErrors.Count; return Success; }
        public int GetNextSelfTestError(ref int code, ref string message) { return Dequeue(selfTestErrors, ref code, ref message); }
        /// <summary>
        /// Fixed at one in this stub, whatever the system holds; the real wrapper counts the
        /// chassis it finds installed.
        /// </summary>
        public uint GetInstalledChassisCount() { return 1; }

        public int GetInstalledChassisInfo(uint position, ref string model, ref string serial, ref int chassisNumber)
        {
            if (position >= GetInstalledChassisCount())
                return BadParameter1;
            model = this.model;
            serial = serialNumber;
            chassisNumber = this.chassisNumber;
            return Success;
        }

        public int GetChassisNumber(ref int number) { number = chassisNumber; return Success; }
        public int GetIdentify(ref bool on) { on = identify; return Success; }
        public int SetIdentify(bool on) { identify = on; return Success; }

        // ---- service flash ----

        public int GetFlashSerialNumber(ref string serial) { serial = flashSerialNumber; return Success; }
        public int SetFlashSerialNumber(string serial) { flashSerialNumber = serial; return Success; }
        public int ClearFlash() { flashSerialNumber = ClearedSerialNumber; return Success; }
        /// <summary>
        /// The authorization argument is ignored, and every write is refused in this stub, so no
        /// flash content is ever committed. The real wrapper accepts a write when the chassis
        /// accepts the authorization.
        /// </summary>
        public int WriteFlash(string authorization) { return KtPxiCConstants.VI_ERROR_WRITE_REFUSED; }

        // ---- alarm table, by position ----

        public uint GetAlarmCount() { return (uint)alarmNames.Count; }
        bool IsAlarm(uint index) { return index < GetAlarmCount(); }
        public int GetAlarmName(uint index, ref string name) { return Read(IsAlarm(index), ref name, () => alarmNames[(int)index]); }
        public int GetAlarmEnable(uint index, ref bool enabled) { return Read(IsAlarm(index), ref enabled, () => alarmEnabled[index]); }
        public int SetAlarmEnable(uint index, bool enabled) { return Write(IsAlarm(index), true, () => alarmEnabled[index] = enabled); }
        public int ClearAlarmCondition(uint index) { return Write(IsAlarm(index), true, () => alarmLatched[index] = false); }

        public int GetAlarmCondition(uint index, ref bool condition)
        {
            return Read(IsAlarm(index), ref condition, () =>
            {
                alarmLatched[index] |= alarmEnabled[index] && AlarmReadingOutOfRange((int)index);
                return alarmLatched[index] && alarmEnabled[index];
            });
        }

        bool AlarmReadingOutOfRange(int index)
        {
            if (index < RailNames.Length)
                return RailReadings[index] < railLimits[index, 0] || RailReadings[index] > railLimits[index, 1];
            if (alarmNames[index] == "Temperature")
                return Array.Exists(SensorReadings, reading => reading > overTempThreshold);
            return !PhaseLocked;
        }

        // ---- temperature: names by position, readings by sensor number ----

        public uint GetTemperatureSensorCount() { return (uint)SensorReadings.Length; }
        public uint GetTemperatureSensorMinIndex() { return 1; }
        public int GetTemperatureSensorName(uint position, ref string name) { return Read(position < GetTemperatureSensorCount(), ref name, () => "TEMP" + (position + 1)); }

        public int GetTemperatureSensorValue(uint number, ref double temperature)
        {
            uint position = number - GetTemperatureSensorMinIndex();
            return Read(position < GetTemperatureSensorCount(), ref temperature, () => SensorReadings[position]);
        }

        public int GetOverTempAlarmThreshold(ref uint threshold, object reserved) { threshold = overTempThreshold; return Success; }
        public int SetOverTempAlarmThreshold(uint threshold) { return Write(true, threshold <= MaxTemperature, () => overTempThreshold = threshold, BadParameter1); }

        // ---- power rails, by position ----

        public uint GetPowerRailCount() { return (uint)RailNames.Length; }
        bool IsRail(uint index) { return index < GetPowerRailCount(); }
        public int GetPowerRailName(uint index, ref string name) { return Read(IsRail(index), ref name, () => RailNames[index]); }
        public int GetPowerRailExpectedVoltage(uint index, ref double volts) { return Read(IsRail(index), ref volts, () => RailExpected[index]); }
        public int GetPowerRailVoltage(uint index, ref double volts) { return Read(IsRail(index), ref volts, () => RailReadings[index]); }
        public int GetVoltageHiLowAlarmThreshold(uint index, bool lower, ref double volts) { return Read(IsRail(index), ref volts, () => railLimits[index, lower ? 0 : 1]); }

        public int SetVoltageHiLowAlarmThreshold(uint index, bool lower, double volts)
        {
            double bound = IsRail(index) ? 2 * RailExpected[index] : 0;
            return Write(IsRail(index), volts >= Math.Min(0, bound) && volts <= Math.Max(0, bound), () => railLimits[index, lower ? 0 : 1] = volts, BadParameter3);
        }

        // ---- fans: names and counts by tray position, values by tray and fan number ----

        public uint GetFanTrayCount() { return (uint)FanSpeeds.GetLength(0); }
        public uint GetFanTrayMinIndex() { return 1; }
        public uint GetFanMinIndex() { return 1; }
        public uint GetFanCount(uint trayPosition) { return trayPosition < GetFanTrayCount() ? (uint)FanSpeeds.GetLength(1) : 0; }
        public int GetFanTrayName(uint trayPosition, ref string name) { return Read(trayPosition < GetFanTrayCount(), ref name, () => "FAN_TRAY" + (trayPosition + 1)); }

        public int GetFanName(uint trayPosition, uint fanPosition, ref string name)
        {
            return Read(fanPosition < GetFanCount(trayPosition), ref name, () => "FAN" + (fanPosition + 1));
        }

        public int GetFanSpeed(uint tray, uint fan, ref uint rpm)
        {
            uint trayPosition = tray - GetFanTrayMinIndex(), fanPosition = fan - GetFanMinIndex();
            return Read(fanPosition < GetFanCount(trayPosition), ref rpm, () => FanSpeeds[trayPosition, fanPosition]);
        }

        /// <summary>
        /// Fixed at true in this stub, with no setter. The real wrapper reports the chassis's own
        /// fan control setting.
        /// </summary>
        public int GetFanAutoControlEnabled(ref bool enabled) { enabled = true; return Success; }
        public int GetChassisThermostatSetpoint(ref uint setpoint) { setpoint = thermostatSetpoint; return Success; }
        public int SetChassisThermostatSetpoint(uint setpoint) { return Write(true, setpoint <= MaxTemperature, () => thermostatSetpoint = setpoint, BadParameter1); }

        bool IsTray(uint tray) { return tray - GetFanTrayMinIndex() < GetFanTrayCount(); }
        public int GetFanTrayAlarmEnable(uint tray, ref bool enabled) { return Read(IsTray(tray), ref enabled, () => fanAlarmEnabled[tray - 1]); }
        public int SetFanTrayAlarmEnable(uint tray, bool enabled) { return Write(IsTray(tray), true, () => fanAlarmEnabled[tray - 1] = enabled); }
        public int GetFanUnderspeedAlarmThreshold(uint tray, ref uint rpm) { return Read(IsTray(tray), ref rpm, () => fanMinRpm[tray - 1]); }
        public int SetFanUnderspeedAlarmThreshold(uint tray, uint rpm) { return Write(IsTray(tray), rpm <= MaxFanRpm, () => fanMinRpm[tray - 1] = rpm); }
        public int ClearFanTrayAlarmCondition(uint tray) { return Write(IsTray(tray), true, () => fanAlarmLatched[tray - 1] = false); }

        public int GetFanTrayAlarmCondition(uint tray, ref bool condition)
        {
            return Read(IsTray(tray), ref condition, () =>
            {
                uint position = tray - GetFanTrayMinIndex();
                bool slowFan = false;
                for (int fan = 0; fan < FanSpeeds.GetLength(1); fan++)
                    slowFan |= FanSpeeds[position, fan] < fanMinRpm[position];
                fanAlarmLatched[position] |= fanAlarmEnabled[position] && slowFan;
                return fanAlarmLatched[position] && fanAlarmEnabled[position];
            });
        }

        // ---- peripheral slots, by slot number; a slot without a module negotiates 0 ----

        public uint GetPeripheralSlotCount() { return LastSlot - FirstSlot + 1; }
        public uint GetMinimumPeripheralSlotNumber() { return FirstSlot; }

        static readonly Dictionary<uint, int[]> Modules = new Dictionary<uint, int[]>
        {
            { 2, new[] { 3, 8 } }, { 6, new[] { 3, 4 } }, { 7, new[] { 2, 1 } }, { 14, new[] { 2, 4 } },
        };

        static bool IsSlot(uint slot) { return slot >= FirstSlot && slot <= LastSlot; }
        static int Negotiated(uint slot, int column) { return Modules.TryGetValue(slot, out int[] figures) ? figures[column] : 0; }
        public int GetPeripheralSlotMaximumLinkSpeed(uint slot, ref int speed) { return Read(IsSlot(slot), ref speed, () => slot <= 10 ? 3 : 2); }
        public int GetPeripheralSlotMaximumLinkWidth(uint slot, ref int width) { return Read(IsSlot(slot), ref width, () => slot <= 10 ? 8 : 4); }
        public int GetPeripheralSlotNegotiatedLinkSpeed(uint slot, ref int speed) { return Read(IsSlot(slot), ref speed, () => Negotiated(slot, 0)); }
        public int GetPeripheralSlotNegotiatedLinkWidth(uint slot, ref int width) { return Read(IsSlot(slot), ref width, () => Negotiated(slot, 1)); }

        // ---- system slot ----

        public uint GetSystemSlotLinkCount() { return (uint)LinkFigures.GetLength(0); }
        public uint GetSystemSlotMinimumLinkNumber() { return 1; }
        public int GetSystemSlotLink(ref string link) { link = "4x4"; return Success; }
        public int GetSystemSlotLinkMode(ref int mode) { mode = 1; return Success; }
        bool IsLink(uint link) { return link - GetSystemSlotMinimumLinkNumber() < GetSystemSlotLinkCount(); }
        public int GetSystemSlotNegotiatedLinkSpeed(uint link, ref int speed) { return Read(IsLink(link), ref speed, () => LinkFigures[link - 1, 0]); }
        public int GetSystemSlotNegotiatedLinkWidth(uint link, ref int width) { return Read(IsLink(link), ref width, () => LinkFigures[link - 1, 1]); }

        // ---- reference clock and clock output ----

        bool PhaseLocked { get { return refClockSource == 0 || refClockAuto; } }
        public int GetRefClockSource(ref int source) { source = refClockSource; return Success; }
        public int SetRefClockSource(int source) { return Write(true, source == 0 || source == 1, () => refClockSource = source, BadParameter1); }
        public int GetRefClockSourceAuto(ref bool auto) { auto = refClockAuto; return Success; }
        public int SetRefClockSourceAuto(bool auto) { refClockAuto = auto; return Success; }
        public int GetRefClockPhaseLocked(ref bool locked) { locked = PhaseLocked; return Success; }
        public int GetClockOutputEnabled(ref bool enabled) { enabled = clockOutput; return Success; }
        public int SetClockOutputEnabled(bool enabled) { clockOutput = enabled; return Success; }

        // ---- trigger ports: names by position, values by port number ----

        public uint GetTriggerPortCount() { return (uint)portIsOutput.Length; }
        public uint GetTriggerPortMinIndex() { return 1; }
        public uint GetDefaultPxiBusSegmentTriggerPortIsConnectedTo() { return 1; }
        public int GetTriggerPortName(uint position, ref string name) { return Read(position < GetTriggerPortCount(), ref name, () => "TRIG" + (position + 1)); }

        bool IsPort(uint port) { return port - GetTriggerPortMinIndex() < GetTriggerPortCount(); }
        bool IsSegment(long segment) { return segment >= 1 && segment <= busSegments; }
        public int GetTriggerPortDirection(uint port, ref bool isOutput) { return Read(IsPort(port), ref isOutput, () => portIsOutput[port - 1]); }
        public int SetTriggerPortDirection(uint port, bool isOutput) { return Write(IsPort(port), true, () => portIsOutput[port - 1] = isOutput); }
        public int GetTriggerPortOutputDriveType(uint port, ref uint driveType) { return Read(IsPort(port), ref driveType, () => portDriveType[port - 1]); }
        public int SetTriggerPortOutputDriveType(uint port, uint driveType) { return Write(IsPort(port), driveType == 1 || driveType == 2, () => portDriveType[port - 1] = driveType); }
        public int GetPxiBusSegmentTriggerPortIsConnectedTo(uint port, ref int segment) { return Read(IsPort(port), ref segment, () => portSegment[port - 1]); }
        public int SetPxiBusSegmentTriggerPortIsConnectedTo(uint port, int segment) { return Write(IsPort(port), IsSegment(segment), () => portSegment[port - 1] = segment); }

        int Routing(int[,] table, uint port, uint segment, ref int lines)
        {
            if (IsPort(port) && !IsSegment(segment))
                return BadParameter2;
            return Read(IsPort(port), ref lines, () => table[port - 1, segment]);
        }

        int SetRouting(int[,] table, uint port, uint segment, int lines)
        {
            if (IsPort(port) && !IsSegment(segment))
                return BadParameter2;
            return Write(IsPort(port), lines >= 0 && lines <= 0xFF, () => table[port - 1, segment] = lines, BadParameter3);
        }

        public int GetTriggerPortInputDestinations(uint port, uint segment, ref int lines) { return Routing(inputDestinations, port, segment, ref lines); }
        public int SetTriggerPortInputDestinations(uint port, uint segment, int lines) { return SetRouting(inputDestinations, port, segment, lines); }
        public int GetTriggerPortOutputSources(uint port, uint segment, ref int lines) { return Routing(outputSources, port, segment, ref lines); }
        public int SetTriggerPortOutputSources(uint port, uint segment, int lines) { return SetRouting(outputSources, port, segment, lines); }
    }
}
