using System;
using System.Collections.Generic;

namespace Keysight.Physics.IVIDriverAdapter
{
    // All measurement driver adapters must Inherit from this interface
    public interface IDriverAdapter
    {
        // ************************
        //
        // Measurement Methods
        //
        // ************************

        // Returns true if the driver is connected to the instrumentation
        bool Connected { get; }

        /// <summary>
        /// Declared apart from Unavailable, so an implementation is free to report each on its own
        /// terms rather than one as the negation of the other.
        /// </summary>
        bool Available { get; }

        bool Unavailable { get; }

        /// <summary>
        /// Connect allocates resources and connects to the driver if this has not already been done
        /// when the driver adapter object was created.  
        /// Device resources are released by the dispose method or when the object goes out of scope.
        /// Disposal does not disconnect the driver
        /// </summary>
        /// <param name="resource">s resource name</param>
        /// <param name="queryId">boolean flag</param>
        /// <param name="reset">boolean flag</param>
        /// <param name="options">options are formatted as follows: OptionName0:Value0;OptionName1:Value1</param>
        /// <example>
        ///  mDriverAdapter.Connect(resourceString, false, false, "Interleaved: false");
        /// </example>
        void Connect(string resource, bool queryId, bool reset, string options);

        // Disconnect from hardware.
        void Disconnect();

        /// <summary>
        /// Takes the same arguments as Connect, so a resource string and options text in the
        /// OptionName:Value;OptionName:Value form work for either.
        /// </summary>
        void Initialize(string resource, bool queryId, bool reset, string options);

        // Close device driver and release resources
        void Close();

        // Return the number of channels
        int ChannelCount { get; }
        /// <summary>
        /// The list is read only through the getter, but callers receive the list object itself and
        /// not a copy fixed by this contract.
        /// </summary>
        List<string> Options { get; }

        // Return the default settling time for the driver in milliseconds
        int DefaultSettlingTime { get; }

        /* Configure methods. initiate configure test and trigger  */

        // Get driver down converter absolute 
        double DownconverterSampleRate(int channelId);

        // Set driver down converter absolute 
        void DownconverterSampleRate(int channelId, double actualSampleRate);

        // Determines waveform length in number of samples per record
        void ConfigureAcquisition(Int64 recordCount, Int64 recordSize, double sampleRate, bool spectralInversion);

        // Set the numerically controlled oscillator frequency
        void SetNCOFrequency(double frequency);

        // Returns the maximum number of samples that the device can acquire
        Int64 MaxSamplesPerChannel { get; }

        // Enable or disable a driver channel
        // Set time and voltage configuration of a channel
        bool ConfigureChannel(int channelId, bool enabled = true, double range = 1.0, double offset = 0.0);

        // Set a channel driver enable state
        bool Enable(int channelId, bool status = true);

        // Specify the digitizer's time between the trigger event and the start of data acquisition.
        double TriggerDelay { get; set; }

        /// <summary>
        /// Takes no arguments, unlike the external and IF magnitude sources, so level and slope
        /// play no part when this source is chosen.
        /// </summary>
        void TriggerSourceAuto();

        /// <summary>
        /// Configure an external trigger source
        /// </summary>
        /// <param name="trigInput">TTL trigger bit</param>
        /// <param name="trigLevel">Trigger level in volts</param>
        /// <param name="slope">Enumeration specifying trigger slope or polarity.  Positive (rising), Negative (falling)  </param>
        void TriggerSourceExternal(int trigInput, int settledInput, double trigLevel, TriggerSlopeEnum slope);

        /// <summary>
        /// Has no trigger input argument, unlike TriggerSourceExternal; the slope uses the same
        /// TriggerSlopeEnum values.
        /// </summary>
        void TriggerSourceIFMag(int settledInput, double trigLevel, TriggerSlopeEnum slope);

        // Execute device calibrations.
        int CalibrateFull(bool throwException = false);

        // Execute device calibrations.
        int CalibrateFast();

        // Get calibration duration in seconds
        double CalDuration { get; }

        // Return true if the instrument requires calibration because the device temperature has drifted too far from its calibrated value
        bool CalRequired { get; }

        // Provide the DateTime of the last calibration
        DateTime LastCalTime { get; }

        // Check for driver calibration error
        string CalError { get; }

        // Return driver's error message typically called in an idle loop or before critical operations
        string ErrorStatus(int errorCode);

        // Query for and Clear driver errors
        bool AnyError();

        // Get the instrument serial number
        string SerialNumber { get; }


        // Get the instrument firmware revision
        string FirmwareRevision { get; }

        // Get the driver software revision
        string Revision { get; }

        // Return driver identifier
        string Identifier { get; }

        // Return the driver model name
        string InstrumentModel { get; }

        // Return the driver description
        string Description { get; }

        // Return the driver manufacurer name
        string Vendor { get; }

        // Return Acquisition Status using AcquisitionStatusEnum. 
        AcquisitionStatusEnum AcquisitionStatus { get; }

        // Restores the device to its factory default state.
        void Reset();

        // Read length of data.
        Int64 MeasurementNumberOfSamples { get; }

        // Initiate measurement for current configuration
        void MeasurementInitiate();

        /// <summary>
        /// Returns nothing, so an implementation can only signal missing data by throwing.
        /// </summary>
        void CheckDataAvailable();

        // Number of Samples per channel captured by digitizer
        Int64 RecordSize { get; set; }

        /// <summary>
        /// Settable segment count pairs with SegmentCountAcquired, which can be read after a
        /// capture to compare what was asked for with what was captured.
        /// </summary>
        Int64 SegmentCount { get; set; }
        Int64 SegmentCountAcquired { get; }

        // Acquire a Real 64 data format waveform
        void MeasureReal64(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
                                    ref double[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
                                    ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
                                    ref double XIncrement);

        // Acquire an Int32 data format waveform
        void MeasureInt32(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
                                    ref int[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
                                    ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
                                    ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset);

        // Acquire an Int16 data format waveform
        void MeasureInt16(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
                                    ref Int16[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
                                    ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
                                    ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset);

        // Acquire an Int8 data format waveform
        void MeasureInt8(int channelId, Int64 firstRecord, Int64 firstRequestedPoint, Int64 requestedPoints,
                                    ref byte[] WaveformArray, ref Int64 ActualPoints, ref Int64 FirstValidPoint,
                                    ref double InitialXOffset, ref double InitialXTimeSeconds, ref double InitialXTimeFraction,
                                    ref double XIncrement, ref double ScaleFactor, ref double ScaleOffset);

        // Abort any data acquisitions
        void AbortMeasurement();

        // Wait for measurement complete.
        MeasurementStatusEnum WaitForData(int settlingTime);

        /// <summary>
        /// A polling alternative to WaitForData, which blocks for up to the given settling time.
        /// </summary>
        bool IsMeasDone { get; }

        // Local Oscillator Source.
        ReferenceSourceEnum ReferenceSource { get; set; }

        // Determine if external reference phase lock is operable
        bool ReferenceLocked();

        /// <summary>
        /// Selecting External here is expected to go with a matching ExternalClockFrequency
        /// setting.
        /// </summary>
        SampleClockSourceEnum SampleClockSource { get; set; }

        /// <summary>
        /// Only meaningful when SampleClockSource is External.
        /// </summary>
        double ExternalClockFrequency { get; set; }

        // Enable interleaving mode
        bool InterleavingEnabled { get; set; }
    }


    #region ENUMS

    /// <summary>
    /// Unknown is -1 so that the following members count up from 0: Idle 0, Measuring 1,
    /// WaitingForArm 2, WaitingForTrigger 3.
    /// </summary>
    public enum AcquisitionStatusEnum
    {
        Unknown = -1,
        Idle,
        Measuring,
        WaitingForArm,
        WaitingForTrigger
    }

    /// <summary>
    /// Only Complete is defined besides Unknown, so any status that is neither cannot be named by
    /// this enum.
    /// </summary>
    public enum MeasurementStatusEnum
    {
        Unknown = -1,
        Complete = 0
    }

    /// <summary>
    /// Values are fixed explicitly because they may be stored or exchanged as integers; renumbering
    /// would change meaning.
    /// </summary>
    public enum ReferenceSourceEnum
    {
        Unknown = -1,
        AXIeClk100 = 0,
        External = 1,
        Internal = 2,
        PXIClk10 = 3,
        PXIClk100 = 4
    }

    /// <summary>
    /// Unknown is -1 in every enum here, which keeps 0 for a real setting rather than for unset.
    /// </summary>
    public enum SampleClockSourceEnum
    {
        Unknown = -1,
        Internal = 0,
        External = 1
    }

    /// <summary>
    /// Negative is 0 and Positive is 1, so a default-initialized field reads as Negative, not
    /// Unknown.
    /// </summary>
    public enum TriggerSlopeEnum
    {
        Unknown = -1,
        Negative = 0,
        Positive = 1
    }

    /// <summary>
    /// This enum and TriggerSourceTypeEnum both have an Edge member with different values (2 and
    /// 1), so do not cast between them.
    /// </summary>
    public enum TriggerSourceEnum
    {
        Unknown = -1,
        External = 0,
        Internal = 1,
        Edge = 2
    }

    /// <summary>
    /// Numbering starts at Immediate 0 and goes up to TV 3.
    /// </summary>
    public enum TriggerSourceTypeEnum
    {
        Unknown = -1,
        Immediate = 0,
        Edge = 1,
        Magnitude = 2,
        TV = 3
    }
    #endregion
}
