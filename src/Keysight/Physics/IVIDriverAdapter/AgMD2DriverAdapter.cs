/*
 * Wraps one driver object behind IDriverAdapter by casting it, on each use, to whichever IVI or
 * AgMD2 interface a member needs, so the object must implement all of them. A session runs
 * Connect, which opens the driver and then applies the adapter's own option string, then
 * configures acquisition, channels, trigger and clocks, then calls MeasurementInitiate.
 * WaitForData then polls the acquisition status, and a Measure call fetches one channel's record.
 * Only the calibration outcome and timing and the open-failure flag are kept here; everything else
 * is read from or written to the driver. Close disconnects and then drops the driver, after which
 * members that reach the driver fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Agilent.AgMD2.Interop;
using Ivi.Driver.Interop;

namespace Keysight.Physics.IVIDriverAdapter
{
    // Driver adapter for the digitizer's IVI-COM driver; each driver interface is a cast of the one driver object
    public class AgMD2DriverAdapter : IDriverAdapter, IDisposable
    {
        /// <summary>
        /// Set to null by Dispose. Each interface property below casts it, so after that they yield
        /// null and any member using them throws NullReferenceException.
        /// </summary>
        private object driver;

        public AgMD2DriverAdapter(object driver)
        {
            this.driver = driver;
        }

        private IIviDriver Driver => (IIviDriver)driver;
        private IIviDriverIdentity Identity => (IIviDriverIdentity)driver;
        private IIviDriverUtility Utility => (IIviDriverUtility)driver;
        private IAgMD2InstrumentInfo InstrumentInfo => (IAgMD2InstrumentInfo)driver;
        private IAgMD2Acquisition Acquisition => (IAgMD2Acquisition)driver;
        private IAgMD2Channels Channels => (IAgMD2Channels)driver;
        private IAgMD2Trigger Trigger => (IAgMD2Trigger)driver;
        private IAgMD2Calibration Calibration => (IAgMD2Calibration)driver;
        private IAgMD2Clocks Clocks => (IAgMD2Clocks)driver;

        private IAgMD2Channel Channel(int channelId) => Channels.get_Item(Channels[channelId]);

        private IEnumerable<IAgMD2Channel> AllChannels
        {
            get
            {
                // ChannelCount is read from the driver on every pass. The sequence is lazy, so no
                // channel is fetched until a caller enumerates it.
                for (int channelId = 0; channelId < ChannelCount; channelId++)
                {
                    yield return Channel(channelId);
                }
            }
        }

        /// <summary>
        /// Tests the reference first, so after Dispose this returns false instead of throwing.
        /// </summary>
        public bool Connected => driver != null && Driver.Initialized;

        public bool Available => driver != null;

        /// <summary>
        /// Set only by Initialize: true when the driver's Initialize threw, and false once it
        /// succeeds. It starts as false.
        /// </summary>
        public bool Unavailable { get; private set; }

        public void Connect(string resource, bool queryId, bool reset, string options)
        {
            // Skips Initialize when a session is already open, so the option string of a second
            // Connect is not applied; Disconnect first to reapply options.
            if (!Connected)
            {
                Initialize(resource, queryId, reset, options);
            }
        }

        public void Disconnect()
        {
            if (Connected)
            {
                // Closes the driver session but keeps the object, so Connect can reopen it and
                // Available stays true.
                Driver.Close();
            }
        }

        public void Initialize(string resource, bool queryId, bool reset, string options)
        {
            try
            {
                // The driver gets an empty option string; the options argument is interpreted only
                // by the loop below.
                Driver.Initialize(resource, queryId, reset, "");
                Unavailable = false;
            }
            catch
            {
                // Records the failure and rethrows the original exception, so the options below
                // are never applied.
                Unavailable = true;
                throw;
            }
            // options are formatted as follows: OptionName0:Value0;OptionName1:Value1
            foreach (string option in options.Split(';'))
            {
                // Only the name "Interleaved" is acted on, and other names are ignored, so
                // "Interleaved: true;Unknown:1" turns interleaving on. An empty string splits into
                // one empty name and changes nothing. Null options, a name without a colon, or a
                // value bool.Parse rejects all throw, and by then the driver is already open.
                string[] nameValue = option.Split(':');
                if (nameValue[0].Trim() == "Interleaved")
                {
                    InterleavingEnabled = bool.Parse(nameValue[1].Trim());
                }
            }
        }

        public void Close()
        {
            // Disconnect must come first, because after Dispose the reference is null and the
            // session could no longer be closed.
            Disconnect();
            Dispose();
        }

        // Releases the driver object without closing the driver
        public void Dispose()
        {
            if (driver != null && Marshal.IsComObject(driver))
            {
                Marshal.ReleaseComObject(driver);
            }
            driver = null;
        }

        public void Reset() => Utility.Reset();

        public int ChannelCount => Channels.Count;

        public Int64 MaxSamplesPerChannel => Acquisition.MaxSamplesPerChannel;

        /// <summary>
        /// Builds a fresh list on each read by splitting the driver's comma-separated string, so
        /// "OPT1,OPT2" gives two entries. Entries are not trimmed, and an empty string gives one
        /// empty entry.
        /// </summary>
        public List<string> Options => new List<string>(InstrumentInfo.Options.Split(','));

        /// <summary>
        /// In milliseconds, the unit WaitForData takes.
        /// </summary>
        public int DefaultSettlingTime => 1000;

        public string SerialNumber => InstrumentInfo.SerialNumberString;

        public string FirmwareRevision => Identity.InstrumentFirmwareRevision;

        public string Revision => Identity.Revision;

        public string Identifier => Identity.Identifier;

        public string InstrumentModel => Identity.InstrumentModel;

        public string Description => Identity.Description;

        public string Vendor => Identity.Vendor;

        public double DownconverterSampleRate(int channelId) => Channel(channelId).DownconverterSampleRate;

        public void DownconverterSampleRate(int channelId, double actualSampleRate)
        {
            Channel(channelId).DownconverterSampleRate = actualSampleRate;
        }

        public void ConfigureAcquisition(Int64 recordCount, Int64 recordSize, double sampleRate, bool spectralInversion)
        {
            Acquisition.ConfigureAcquisition(recordCount, recordSize, sampleRate);
            foreach (IAgMD2Channel channel in AllChannels)
            {
                channel.SpectralInversion = spectralInversion;
            }
        }

        public void SetNCOFrequency(double frequency)
        {
            foreach (IAgMD2Channel channel in AllChannels)
            {
                channel.NCOFrequency = frequency;
            }
        }

        public Int64 RecordSize
        {
            get => Acquisition.RecordSize;
            set => Acquisition.RecordSize = value;
        }

        /// <summary>
        /// The same driver value that the record count of ConfigureAcquisition sets.
        /// </summary>
        public Int64 SegmentCount
        {
            get => Acquisition.NumRecordsToAcquire;
            set => Acquisition.NumRecordsToAcquire = value;
        }

        public Int64 SegmentCountAcquired => Acquisition.NumAcquiredRecords;

        public bool InterleavingEnabled
        {
            get => Acquisition.InterleavingEnabled;
            set => Acquisition.InterleavingEnabled = value;
        }

        public bool ConfigureChannel(int channelId, bool enabled = true, double range = 1.0, double offset = 0.0)
        {
            IAgMD2Channel channel = Channel(channelId);
            // Configure takes range and offset before the enable flag. Only the enable state is
            // read back for the result; range and offset are not verified.
            channel.Configure(range, offset, enabled);
            return channel.Enabled == enabled;
        }

        public bool Enable(int channelId, bool status = true)
        {
            IAgMD2Channel channel = Channel(channelId);
            channel.Enabled = status;
            return channel.Enabled == status;
        }

        public double TriggerDelay
        {
            get => Trigger.Delay;
            set => Trigger.Delay = value;
        }

        public void TriggerSourceAuto()
        {
            // Sets only type and source, so trigger input, level, slope and delay keep their
            // previous values.
            Trigger.Type = (int)TriggerSourceTypeEnum.Immediate;
            Trigger.Source = (int)TriggerSourceEnum.Internal;
        }

        public void TriggerSourceExternal(int trigInput, int settledInput, double trigLevel, TriggerSlopeEnum slope)
        {
            Trigger.Type = (int)TriggerSourceTypeEnum.Edge;
            Trigger.Source = (int)TriggerSourceEnum.External;
            Trigger.Input = trigInput;
            SetTriggerLevel(settledInput, trigLevel, slope);
        }

        public void TriggerSourceIFMag(int settledInput, double trigLevel, TriggerSlopeEnum slope)
        {
            Trigger.Type = (int)TriggerSourceTypeEnum.Magnitude;
            Trigger.Source = (int)TriggerSourceEnum.Internal;
            SetTriggerLevel(settledInput, trigLevel, slope);
        }

        /// <summary>
        /// Shared by the external and IF-magnitude triggers; the slope enum is passed as its
        /// integer value.
        /// </summary>
        private void SetTriggerLevel(int settledInput, double trigLevel, TriggerSlopeEnum slope)
        {
            Trigger.SettledInput = settledInput;
            Trigger.Level = trigLevel;
            Trigger.Slope = (int)slope;
        }

        /// <summary>
        /// Returns 0 or the driver's error code, and rethrows only when asked. CalibrateFast never
        /// rethrows a COMException.
        /// </summary>
        public int CalibrateFull(bool throwException = false) => Calibrate(false, throwException);

        public int CalibrateFast() => Calibrate(true, false);

        // Returns 0 on success, else the driver's error code
        private int Calibrate(bool fast, bool throwException)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Calibration.SelfCalibrate(fast);
                CalError = "";
                return 0;
            }
            catch (COMException e)
            {
                // Only COMException is caught; any other exception propagates and leaves CalError
                // as it was.
                CalError = e.Message;
                if (throwException)
                {
                    throw;
                }
                // ErrorCode is the HRESULT, so a failure such as E_FAIL gives a nonzero, negative
                // code.
                return e.ErrorCode;
            }
            finally
            {
                // Runs after success, after a returned error and on a rethrow, so duration and
                // time always describe the last attempt, whether or not it succeeded.
                CalDuration = stopwatch.Elapsed.TotalSeconds;
                LastCalTime = DateTime.Now;
            }
        }

        public double CalDuration { get; private set; }

        public bool CalRequired => Calibration.IsRequired;

        public DateTime LastCalTime { get; private set; }

        public string CalError { get; private set; } = "";

        /// <summary>
        /// Reads one queued driver error and returns only its message; the code the driver writes
        /// back is discarded.
        /// </summary>
        public string ErrorStatus(int errorCode)
        {
            string errorMessage = "";
            Utility.ErrorQuery(ref errorCode, ref errorMessage);
            return errorMessage;
        }

        public bool AnyError()
        {
            bool anyError = false;
            int errorCode;
            // Keeps querying until the driver reports code 0, which drains the whole queue. With
            // two queued errors it makes three queries and returns true, and a second call returns
            // false.
            do
            {
                // Reset on each pass so that a driver which leaves the code untouched ends the
                // loop.
                errorCode = 0;
                string errorMessage = "";
                Utility.ErrorQuery(ref errorCode, ref errorMessage);
                anyError |= errorCode != 0;
            }
            while (errorCode != 0);
            return anyError;
        }

        public AcquisitionStatusEnum AcquisitionStatus => (AcquisitionStatusEnum)Acquisition.Status;

        public void MeasurementInitiate() => Acquisition.Initiate();

        public void AbortMeasurement() => Acquisition.Abort();

        public bool IsMeasDone => AcquisitionStatus == AcquisitionStatusEnum.Idle && SegmentCountAcquired > 0;

        public MeasurementStatusEnum WaitForData(int settlingTime)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // Completion is checked before the timeout, so a finished acquisition returns Complete
            // even with a settling time of 0. On timeout Unknown is returned and the acquisition
            // is left running.
            while (!IsMeasDone)
            {
                if (stopwatch.ElapsedMilliseconds >= settlingTime)
                {
                    return MeasurementStatusEnum.Unknown;
                }
                // Waits about 1 ms between polls of status and acquired record count.
                Thread.Sleep(1);
            }
            return MeasurementStatusEnum.Complete;
        }

        public void CheckDataAvailable()
        {
            if (SegmentCountAcquired < 1)
            {
                throw new InvalidOperationException("No record has been acquired.");
            }
        }

        /// <summary>
        /// Uses the current RecordSize, so 2 acquired records of 10 samples give 20.
        /// </summary>
        public Int64 MeasurementNumberOfSamples => RecordSize * SegmentCountAcquired;

        public void MeasureReal64(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
            ref double[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
            ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
            ref double XIncrement)
        {
            // Passes every argument straight through, by ref where the driver writes back, so the
            // caller sees the waveform array, point counts and timing the driver returns.
            Channel(channelId).FetchWaveformReal64(firstRecord, firstRequestedPoint, requestedPoints, ref WaveformArray,
                ref ActualPoints, ref FirstValidPoint, ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction,
                ref XIncrement);
        }

        public void MeasureInt32(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
            ref int[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
            ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
            ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset)
        {
            // Like MeasureReal64, but it gives raw codes; volts are code × ScaleFactor +
            // ScaleOffset, using the returned scale values.
            Channel(channelId).FetchWaveformInt32(firstRecord, firstRequestedPoint, requestedPoints, ref WaveformArray,
                ref ActualPoints, ref FirstValidPoint, ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction,
                ref XIncrement, ref ScaleFactor, ref ScaleOffset);
        }

        public void MeasureInt16(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
            ref Int16[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
            ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
            ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset)
        {
            Channel(channelId).FetchWaveformInt16(firstRecord, firstRequestedPoint, requestedPoints, ref WaveformArray,
                ref ActualPoints, ref FirstValidPoint, ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction,
                ref XIncrement, ref ScaleFactor, ref ScaleOffset);
        }

        public void MeasureInt8(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
            ref byte[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
            ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
            ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset)
        {
            Channel(channelId).FetchWaveformInt8(firstRecord, firstRequestedPoint, requestedPoints, ref WaveformArray,
                ref ActualPoints, ref FirstValidPoint, ref InitialXOffset, ref InitialXTimeSeconds, ref InitialXTimeFraction,
                ref XIncrement, ref ScaleFactor, ref ScaleOffset);
        }

        /// <summary>
        /// Enum values are cast to and from the driver's integers, so their numbers must match the
        /// driver's.
        /// </summary>
        public ReferenceSourceEnum ReferenceSource
        {
            get => (ReferenceSourceEnum)Clocks.ReferenceOscillatorSource;
            set => Clocks.ReferenceOscillatorSource = (int)value;
        }

        public bool ReferenceLocked() => Clocks.ReferenceOscillatorLocked;

        public SampleClockSourceEnum SampleClockSource
        {
            get => (SampleClockSourceEnum)Clocks.SampleClockSource;
            set => Clocks.SampleClockSource = (int)value;
        }

        public double ExternalClockFrequency
        {
            get => Clocks.SampleClockExternalFrequency;
            set => Clocks.SampleClockExternalFrequency = value;
        }
    }
}
