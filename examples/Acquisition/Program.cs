using System;
using Keysight.Physics.IVIDriverAdapter;
using Stubs;

// The stand-in digitizer, with a 100 kHz sine of 0.4 V on its first channel
var digitizer = new Digitizer(2)
{
    InstrumentModel = "Model 1",
    InstrumentFirmwareRevision = "1.0.0",
    SerialNumberString = "SN0001",
    Options = "OPT1,OPT2",
    MaxSamplesPerChannel = 1024,
};
digitizer.ChannelList[0].Signal = time => 0.4 * Math.Sin(2 * Math.PI * 1e5 * time);

IDriverAdapter adapter = new AgMD2DriverAdapter(digitizer);
adapter.Connect("PXI0::1::INSTR", false, true, "Interleaved: false");
Console.WriteLine($"{adapter.InstrumentModel} {adapter.SerialNumber}, firmware {adapter.FirmwareRevision}, {adapter.Vendor}");
Console.WriteLine($"Options: {string.Join(" ", adapter.Options)}");

Console.WriteLine($"Calibration: {adapter.CalibrateFull()}, still required: {adapter.CalRequired}");

adapter.ConfigureChannel(0, true, 1.0, 0.0);
adapter.ConfigureAcquisition(1, 10, 1e6, false);
adapter.TriggerSourceExternal(1, 1, 0.5, TriggerSlopeEnum.Positive);
adapter.MeasurementInitiate();
Console.WriteLine($"Before the trigger: {adapter.WaitForData(100)} ({adapter.AcquisitionStatus})");
digitizer.Fire();
Console.WriteLine($"After the trigger: {adapter.WaitForData(adapter.DefaultSettlingTime)}");

double[] volts = null;
long actualPoints = 0, firstValidPoint = 0;
double xOffset = 0, xTimeSeconds = 0, xTimeFraction = 0, xIncrement = 0;
adapter.MeasureReal64(0, 0, 0, adapter.RecordSize, ref volts, ref actualPoints, ref firstValidPoint,
    ref xOffset, ref xTimeSeconds, ref xTimeFraction, ref xIncrement);
// At 1 µs per point the 10 points span one 100 kHz period, so point 1 is 0.4·sin(36°) ≈ 0.2351 V.
for (long point = 0; point < actualPoints; point++)
{
    Console.WriteLine($"  {xOffset + point * xIncrement:0.000000} s  {volts[point]:0.0000} V");
}

adapter.ConfigureAcquisition(1, 2048, 1e6, false);
Console.WriteLine($"A record of 2048 samples: {adapter.ErrorStatus(0)}");
Console.WriteLine($"Any error left: {adapter.AnyError()}");
adapter.Close();
