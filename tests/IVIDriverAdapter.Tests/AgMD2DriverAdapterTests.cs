using System;
using System.Runtime.InteropServices;
using Keysight.Physics.IVIDriverAdapter;
using Stubs;
using Xunit;

namespace IVIDriverAdapter.Tests
{
    // The adapter through IDriverAdapter, on the stand-in for the digitizer
    public class AgMD2DriverAdapterTests
    {
        private const string Resource = "PXI0::1::INSTR";
        private readonly Digitizer digitizer = new Digitizer(2)
        {
            InstrumentModel = "Model 1",
            InstrumentFirmwareRevision = "1.2.3",
            SerialNumberString = "SN0001",
            Options = "OPT1,OPT2",
            MaxSamplesPerChannel = 1000,
        };
        private readonly IDriverAdapter adapter;

        public AgMD2DriverAdapterTests()
        {
            adapter = new AgMD2DriverAdapter(digitizer);
        }

        [Fact]
        public void ConnectAppliesOptionsAndCloseLetsGo()
        {
            Assert.Throws<COMException>(() => adapter.Connect("", false, false, ""));
            Assert.True(adapter.Unavailable);
            Assert.False(adapter.Connected);

            // The space after the colon is trimmed away, and the unknown option is ignored.
            adapter.Connect(Resource, false, false, "Interleaved: true;Unknown:1");
            Assert.False(adapter.Unavailable);
            Assert.True(adapter.Connected);
            Assert.True(digitizer.InterleavingEnabled);

            // Disconnect closes the session but keeps the driver object, so Available stays true.
            adapter.Disconnect();
            Assert.False(adapter.Connected);
            Assert.True(adapter.Available);

            adapter.Connect(Resource, false, false, "");
            adapter.Close();
            Assert.False(digitizer.Initialized);
            Assert.False(adapter.Available);

            // Disposal lets go of the driver without closing it
            var disposed = new AgMD2DriverAdapter(digitizer);
            disposed.Connect(Resource, false, false, "");
            disposed.Dispose();
            Assert.True(digitizer.Initialized);
            Assert.False(disposed.Connected);
        }

        [Fact]
        public void IdentifiesTheInstrument()
        {
            Assert.Equal("SN0001", adapter.SerialNumber);
            Assert.Equal("1.2.3", adapter.FirmwareRevision);
            Assert.Equal("Model 1", adapter.InstrumentModel);
            // Options splits "OPT1,OPT2" at the comma, and Assert.Equal compares the list element
            // by element.
            Assert.Equal(new[] { "OPT1", "OPT2" }, adapter.Options);
            Assert.Equal(2, adapter.ChannelCount);
            Assert.Equal(1000, adapter.MaxSamplesPerChannel);
        }

        [Fact]
        public void ConfiguresAcquisitionAndChannels()
        {
            adapter.ConfigureAcquisition(2, 100, 1e6, true);
            Assert.Equal(100, adapter.RecordSize);
            Assert.Equal(2, adapter.SegmentCount);
            Assert.All(digitizer.ChannelList, channel => Assert.True(channel.SpectralInversion));

            // True because the enable state read back matches the requested false, not because the
            // channel got enabled.
            Assert.True(adapter.ConfigureChannel(1, false, 2.0, 0.5));
            Assert.False(digitizer.ChannelList[1].Enabled);
            Assert.True(adapter.Enable(1));
            Assert.True(digitizer.ChannelList[1].Enabled);

            // Only channel 1 is written, so channel 0 keeps its default of 0.0, which shows that
            // the index selects a single channel.
            adapter.DownconverterSampleRate(1, 5e5);
            Assert.Equal(5e5, adapter.DownconverterSampleRate(1));
            Assert.Equal(0.0, digitizer.ChannelList[0].DownconverterSampleRate);

            adapter.SetNCOFrequency(1e3);
            Assert.All(digitizer.ChannelList, channel => Assert.Equal(1e3, channel.NCOFrequency));
        }

        [Fact]
        public void ConfiguresTheTrigger()
        {
            adapter.TriggerSourceExternal(2, 3, 0.5, TriggerSlopeEnum.Positive);
            Assert.Equal(((int)TriggerSourceTypeEnum.Edge, (int)TriggerSourceEnum.External, 2, 3, 0.5, (int)TriggerSlopeEnum.Positive),
                (digitizer.Type, digitizer.Source, digitizer.Input, digitizer.SettledInput, digitizer.Level, digitizer.Slope));

            // Input is still 2 from the previous call and is not part of the compared tuple.
            adapter.TriggerSourceIFMag(4, 0.25, TriggerSlopeEnum.Negative);
            Assert.Equal(((int)TriggerSourceTypeEnum.Magnitude, (int)TriggerSourceEnum.Internal, 4, 0.25, (int)TriggerSlopeEnum.Negative),
                (digitizer.Type, digitizer.Source, digitizer.SettledInput, digitizer.Level, digitizer.Slope));

            adapter.TriggerSourceAuto();
            Assert.Equal(((int)TriggerSourceTypeEnum.Immediate, (int)TriggerSourceEnum.Internal), (digitizer.Type, digitizer.Source));

            adapter.TriggerDelay = 1e-6;
            Assert.Equal(1e-6, digitizer.Delay);
        }

        [Fact]
        public void ConfiguresTheClocks()
        {
            adapter.ReferenceSource = ReferenceSourceEnum.External;
            Assert.Equal(ReferenceSourceEnum.External, adapter.ReferenceSource);
            Assert.False(adapter.ReferenceLocked());
            digitizer.ExternalReferenceConnected = true;
            Assert.True(adapter.ReferenceLocked());

            adapter.SampleClockSource = SampleClockSourceEnum.External;
            adapter.ExternalClockFrequency = 1e8;
            Assert.Equal(SampleClockSourceEnum.External, adapter.SampleClockSource);
            Assert.Equal(1e8, digitizer.SampleClockExternalFrequency);
        }

        [Fact]
        public void CalibratesOnlyWhenConnected()
        {
            int errorCode = adapter.CalibrateFast();
            Assert.NotEqual(0, errorCode);
            Assert.NotEqual("", adapter.CalError);
            // With throwException set, the same COMException reaches the caller, and CalError is
            // still updated.
            COMException refused = Assert.Throws<COMException>(() => adapter.CalibrateFull(true));
            Assert.Equal(errorCode, refused.ErrorCode);
            Assert.Equal(refused.Message, adapter.CalError);
            // A failed calibration leaves the requirement set.
            Assert.True(adapter.CalRequired);

            adapter.Connect(Resource, false, false, "");
            DateTime before = DateTime.Now;
            Assert.Equal(0, adapter.CalibrateFull());
            Assert.Equal("", adapter.CalError);
            Assert.False(adapter.CalRequired);
            Assert.True(adapter.LastCalTime >= before);
            Assert.True(adapter.CalDuration >= 0.0);
        }

        [Fact]
        public void AcquiresOnTheTriggerAndReadsWaveforms()
        {
            // A ramp of 1e5 V per second: point 9, at 1 µs spacing, is at 9e-6 s and gives 0.9 V,
            // inside the ±1 V window of range 2.0.
            digitizer.ChannelList[0].Signal = time => 1e5 * time;
            adapter.Connect(Resource, false, false, "");
            adapter.ConfigureAcquisition(2, 10, 1e6, false);
            adapter.ConfigureChannel(0, true, 2.0, 0.0);
            adapter.TriggerSourceExternal(1, 1, 0.5, TriggerSlopeEnum.Positive);
            Assert.Throws<InvalidOperationException>(() => adapter.CheckDataAvailable());

            adapter.MeasurementInitiate();
            Assert.Equal(AcquisitionStatusEnum.WaitingForTrigger, adapter.AcquisitionStatus);
            Assert.Equal(MeasurementStatusEnum.Unknown, adapter.WaitForData(20));
            digitizer.Fire();
            Assert.Equal(MeasurementStatusEnum.Complete, adapter.WaitForData(adapter.DefaultSettlingTime));
            adapter.CheckDataAvailable();
            // 10 samples per record × 2 acquired records.
            Assert.Equal(20, adapter.MeasurementNumberOfSamples);

            double[] volts = null;
            long actualPoints = 0, firstValidPoint = 0;
            double xOffset = 0, xTimeSeconds = 0, xTimeFraction = 0, xIncrement = 0, scaleFactor = 0, scaleOffset = 0;
            // Asking for 100 points from point 0 of record 1 gives only the record's 10.
            adapter.MeasureReal64(0, 1, 0, 100, ref volts, ref actualPoints, ref firstValidPoint,
                ref xOffset, ref xTimeSeconds, ref xTimeFraction, ref xIncrement);
            Assert.Equal(10, actualPoints);
            Assert.Equal(1e-6, xIncrement);
            Assert.Equal(0.9, volts[9], 9);

            short[] codes = null;
            adapter.MeasureInt16(0, 1, 0, 100, ref codes, ref actualPoints, ref firstValidPoint,
                ref xOffset, ref xTimeSeconds, ref xTimeFraction, ref xIncrement, ref scaleFactor, ref scaleOffset);
            // Int16 codes step by 2/65536 V, so 0.9 V rounds to code 29491, which converts back to
            // about 0.899994 V, equal to 0.9 at three decimals.
            Assert.Equal(0.9, codes[9] * scaleFactor + scaleOffset, 3);

            adapter.AbortMeasurement();
            Assert.False(adapter.IsMeasDone);
        }

        [Fact]
        public void ReadsAndDrainsDriverErrors()
        {
            adapter.Connect(Resource, false, false, "");
            // 2 × 1000 exceeds the 1000-sample memory, so the settings are refused and one error
            // is queued. ErrorStatus consumes it, leaving AnyError false.
            adapter.ConfigureAcquisition(2, 1000, 1e6, false);
            Assert.Contains("exceed", adapter.ErrorStatus(0));
            Assert.False(adapter.AnyError());

            // Two refused configurations queue two errors; AnyError drains both and returns true,
            // and the next call finds the queue empty.
            adapter.ConfigureAcquisition(2, 1000, 1e6, false);
            adapter.ConfigureAcquisition(3, 1000, 1e6, false);
            Assert.True(adapter.AnyError());
            Assert.False(adapter.AnyError());
        }
    }
}
