// A plain stand-in for the digitizer and its IVI-COM driver object, which these machines lack. It keeps
// the driver's settings, queues its errors and makes each acquired record from the channel's Signal.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Agilent.AgMD2.Interop;
using Ivi.Driver.Interop;
using Keysight.Physics.IVIDriverAdapter;

namespace Stubs
{
    public class Digitizer : IIviDriver, IIviDriverIdentity, IIviDriverUtility, IAgMD2InstrumentInfo, IAgMD2Acquisition,
        IAgMD2Channels, IAgMD2Trigger, IAgMD2Calibration, IAgMD2Clocks
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        private readonly Queue<(int Code, string Message)> errors = new Queue<(int Code, string Message)>();
        internal double SampleRate;

        public Digitizer(int channelCount)
        {
            ChannelList = new List<DigitizerChannel>();
            for (int channel = 1; channel <= channelCount; channel++)
            {
                ChannelList.Add(new DigitizerChannel(this, "Channel" + channel));
            }
            Reset();
        }

        public List<DigitizerChannel> ChannelList { get; }
        public string InstrumentModel { get; set; }
        public string InstrumentFirmwareRevision { get; set; }
        public string SerialNumberString { get; set; }
        public string Options { get; set; }
        public long MaxSamplesPerChannel { get; set; }
        public bool ExternalReferenceConnected { get; set; }

        // A trigger event: completes an acquisition that waits for a trigger
        public void Fire()
        {
            if (Status == (int)AcquisitionStatusEnum.WaitingForTrigger)
            {
                Status = (int)AcquisitionStatusEnum.Idle;
                NumAcquiredRecords = NumRecordsToAcquire;
            }
        }

        /// <summary>
        /// IdQuery and OptionString are ignored here, whereas an IVI-COM driver queries the
        /// instrument's identity when IdQuery is true and applies the option string's settings,
        /// such as simulation.
        /// </summary>
        public void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString)
        {
            if (string.IsNullOrEmpty(ResourceName))
            {
                throw new COMException("No resource name was given.", E_INVALIDARG);
            }
            if (Reset)
            {
                this.Reset();
            }
            Initialized = true;
        }

        public bool Initialized { get; private set; }

        public void Close() => Initialized = false;

        public string Description => "Stand-in for the digitizer's IVI-COM driver";
        public string Revision => "Stand-in";
        public string Vendor => "Stand-in";
        public string Identifier => "Stubs.Digitizer";

        public void Reset()
        {
            NumRecordsToAcquire = 1;
            RecordSize = 1024;
            SampleRate = 1e9;
            InterleavingEnabled = false;
            Abort();
            foreach (DigitizerChannel channel in ChannelList)
            {
                channel.Configure(1.0, 0.0, true);
                channel.SpectralInversion = false;
                channel.NCOFrequency = 0.0;
            }
        }

        /// <summary>
        /// Always throws in this stub, whereas an IVI driver's SelfTest runs the instrument self
        /// test and returns its result code and message.
        /// </summary>
        public void SelfTest(ref int TestResult, ref string TestMessage) => throw new NotSupportedException("The stand-in has no self test.");

        // Takes the oldest queued error
        public void ErrorQuery(ref int ErrorCode, ref string ErrorMessage)
        {
            (ErrorCode, ErrorMessage) = errors.Count > 0 ? errors.Dequeue() : (0, "No error");
        }

        public IAgMD2MonitoringValues MonitoringValues => null;

        public void ConfigureAcquisition(long NumRecordsToAcquire, long RecordSize, double SampleRate)
        {
            if (NumRecordsToAcquire * RecordSize > MaxSamplesPerChannel)
            {
                errors.Enqueue((E_INVALIDARG, $"{NumRecordsToAcquire} records of {RecordSize} samples exceed the memory of {MaxSamplesPerChannel} samples."));
                return;
            }
            this.NumRecordsToAcquire = NumRecordsToAcquire;
            this.RecordSize = RecordSize;
            this.SampleRate = SampleRate;
        }

        public long NumRecordsToAcquire { get; set; }
        public long RecordSize { get; set; }
        public long NumAcquiredRecords { get; private set; }
        public bool InterleavingEnabled { get; set; }
        public int Status { get; private set; }

        public void Initiate()
        {
            NumAcquiredRecords = 0;
            Status = (int)AcquisitionStatusEnum.WaitingForTrigger;
            if (Type == (int)TriggerSourceTypeEnum.Immediate)
            {
                Fire();
            }
        }

        public void Abort()
        {
            NumAcquiredRecords = 0;
            Status = (int)AcquisitionStatusEnum.Idle;
        }

        public int Count => ChannelList.Count;
        public string this[int Index] => ChannelList[Index].Name;
        public IAgMD2Channel get_Item(string Name) => ChannelList.Find(channel => channel.Name == Name);

        public int Type { get; set; }
        public int Source { get; set; } = (int)TriggerSourceEnum.Internal;
        public int Input { get; set; }
        public int SettledInput { get; set; }
        public double Level { get; set; }
        public int Slope { get; set; }
        public double Delay { get; set; }

        public void SelfCalibrate(bool Fast)
        {
            if (!Initialized)
            {
                throw new COMException("The driver is not initialized.", E_FAIL);
            }
            IsRequired = false;
        }

        public bool IsRequired { get; private set; } = true;

        public int ReferenceOscillatorSource { get; set; } = (int)ReferenceSourceEnum.Internal;
        public bool ReferenceOscillatorLocked => ReferenceOscillatorSource != (int)ReferenceSourceEnum.External || ExternalReferenceConnected;
        public int SampleClockSource { get; set; }
        public double SampleClockExternalFrequency { get; set; }
    }

    public class DigitizerChannel : IAgMD2Channel
    {
        private readonly Digitizer digitizer;
        private double range;
        private double offset;

        public DigitizerChannel(Digitizer digitizer, string name)
        {
            this.digitizer = digitizer;
            Name = name;
        }

        public string Name { get; }

        // Volts at the input at a time in seconds from the trigger
        public Func<double, double> Signal { get; set; } = time => 0.0;

        public void Configure(double Range, double Offset, bool Enabled)
        {
            range = Range;
            offset = Offset;
            this.Enabled = Enabled;
        }

        public bool Enabled { get; set; }
        public double DownconverterSampleRate { get; set; }
        public double NCOFrequency { get; set; }
        public bool SpectralInversion { get; set; }

        // Volts from FirstPoint to the record's end, at most NumPoints, clipped to offset ± range/2
        public void FetchWaveformReal64(long FirstRecord, long FirstPoint, long NumPoints, ref double[] Data,
            ref long ActualPoints, ref long FirstValidPoint, ref double InitialXOffset, ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction, ref double XIncrement)
        {
            if (FirstRecord < 0 || FirstRecord >= digitizer.NumAcquiredRecords)
            {
                throw new COMException($"Record {FirstRecord} was not acquired.", Digitizer.E_FAIL);
            }
            ActualPoints = Math.Max(0, Math.Min(NumPoints, digitizer.RecordSize - FirstPoint));
            // FirstValidPoint and, below, both time-stamp parts are fixed at 0 in this stub,
            // whereas an IVI digitizer driver reports the first valid index in the array and the
            // trigger's time stamp.
            FirstValidPoint = 0;
            XIncrement = 1.0 / digitizer.SampleRate;
            InitialXOffset = digitizer.Delay + FirstPoint * XIncrement;
            InitialXTimeSeconds = 0.0;
            InitialXTimeFraction = 0.0;
            Data = new double[ActualPoints];
            for (long point = 0; point < ActualPoints; point++)
            {
                Data[point] = Math.Clamp(Signal(InitialXOffset + point * XIncrement), offset - range / 2, offset + range / 2);
            }
        }

        public void FetchWaveformInt32(long FirstRecord, long FirstPoint, long NumPoints, ref int[] Data,
            ref long ActualPoints, ref long FirstValidPoint, ref double InitialXOffset, ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction, ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset)
        {
            double[] volts = null;
            FetchWaveformReal64(FirstRecord, FirstPoint, NumPoints, ref volts, ref ActualPoints, ref FirstValidPoint,
                ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction, ref XIncrement);
            Data = Array.ConvertAll(Codes(32, volts, ref ScaleFactor, ref ScaleOffset), code => (int)code);
        }

        public void FetchWaveformInt16(long FirstRecord, long FirstPoint, long NumPoints, ref short[] Data,
            ref long ActualPoints, ref long FirstValidPoint, ref double InitialXOffset, ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction, ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset)
        {
            double[] volts = null;
            FetchWaveformReal64(FirstRecord, FirstPoint, NumPoints, ref volts, ref ActualPoints, ref FirstValidPoint,
                ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction, ref XIncrement);
            Data = Array.ConvertAll(Codes(16, volts, ref ScaleFactor, ref ScaleOffset), code => (short)code);
        }

        // The codes are signed: a byte holds the code's two's complement
        public void FetchWaveformInt8(long FirstRecord, long FirstPoint, long NumPoints, ref byte[] Data,
            ref long ActualPoints, ref long FirstValidPoint, ref double InitialXOffset, ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction, ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset)
        {
            double[] volts = null;
            FetchWaveformReal64(FirstRecord, FirstPoint, NumPoints, ref volts, ref ActualPoints, ref FirstValidPoint,
                ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction, ref XIncrement);
            Data = Array.ConvertAll(Codes(8, volts, ref ScaleFactor, ref ScaleOffset), code => (byte)code);
        }

        // Codes of the given width: volts = code * ScaleFactor + ScaleOffset
        private long[] Codes(int bits, double[] volts, ref double ScaleFactor, ref double ScaleOffset)
        {
            double scaleFactor = ScaleFactor = range / Math.Pow(2, bits);
            ScaleOffset = offset;
            long maxCode = (1L << (bits - 1)) - 1;
            return Array.ConvertAll(volts, volt => Math.Min(maxCode, (long)Math.Round((volt - offset) / scaleFactor)));
        }
    }
}
