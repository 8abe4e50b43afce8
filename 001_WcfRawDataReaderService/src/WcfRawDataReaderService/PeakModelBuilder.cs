namespace WcfRawDataReaderService
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A temporary class for builing up LcmsSample instances before
    /// creating a PeakModel instance.
    /// </summary>
    public class PeakModelBuilder
    {
        private readonly List<LcmsSample> samples;
        private bool maskIntensity;

        /// <summary>
        /// This is only the starting capacity. The list grows past eight as samples are added.
        /// </summary>
        private const int samplesCommonSize = 8;
        
        /// <summary>
        /// Initializes a new instance of the PeakModelBuilder class.
        /// </summary>
        public PeakModelBuilder()
        {
            this.samples = new List<LcmsSample>(samplesCommonSize);
        }

        /// <summary>
        /// Initializes a new instance of the PeakModelBuilder class.
        /// </summary>
        /// <param name="start">A start sample.</param>
        public PeakModelBuilder(LcmsSample start)
            : this()
        {
            samples.Add(start);
        }

        /// <summary>
        /// Gets a value indicating whether the intensity of any added sample is masked.
        /// </summary>
        public bool MaskIntensity
        {
            get { return maskIntensity; }
        }

        /// <summary>
        /// Add a sample to this instance.
        /// </summary>
        /// <param name="sample">An lcms sample.</param>
        /// <param name="maskIntensity">Whether the intensity of the sample is masked.</param>
        public void Add(LcmsSample sample, bool maskIntensity)
        {
            // The OR makes the flag sticky: once any added sample is masked, MaskIntensity stays
            // true. The constructor's start sample never sets it.
            this.maskIntensity |= maskIntensity;
            samples.Add(sample);
        }

        /// <summary>
        /// Create a peak model instance from the added samples.
        /// </summary>
        /// <returns>An instance containing quantitative and qualitative details of an LCMS peak.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "samples")]
        public PeakModel CreatePeakModel()
        {
            // The peak must be found first, because the area is split into lower and higher parts
            // at its MZ. The split walks samples in list order, so they are expected in ascending
            // MZ.
            var peak = CalculatePeakPosition();
            return CreateModelAreas(peak);
        }

        /// <summary>
        /// Gets the last sample.
        /// </summary>
        public LcmsSample LastSample
        {
            get
            {
                // Throws ArgumentOutOfRangeException when no samples have been added.
                return this.samples[samples.Count - 1];
            }
        }

        private PeakModel CreateModelAreas(LcmsSample peak)
        {
            double areaLowerMass = 0d;
            double areaHigherMass = 0d;

            var i = 1;
            // Adds the trapezoids of consecutive samples lying wholly below the peak MZ. The loop
            // stops with i at the first sample at or above it.
            for (; i < samples.Count && samples[i].MZ < peak.MZ; ++i)
            {
                areaLowerMass += samples[i - 1].ConnectingArea(samples[i]);
            }

            // If every sample lies below the peak, all area goes to the lower side and the higher
            // area stays 0.
            if (i < samples.Count)
            {
                var massDifference = samples[i].MZ - samples[i - 1].MZ;
                // Equal MZ at i-1 and i would divide by zero. In that case this pair adds no area.
                if (massDifference != 0)
                {
                    var x = peak.MZ;
                    var u0 = samples[i - 1].Intensity;
                    var u1 = samples[i].Intensity;

                    // Straight line: u(x) = (x - x0) * (u1 - u0) / (x1 - x0) + u0
                    var u = ((x - samples[i - 1].MZ) * (u1 - u0) / massDifference) + u0;

                    // An interpolated sample at exactly the peak MZ splits the straddling
                    // trapezoid in two. For (100,4), (102,8) and a peak at 101: u = 6, the lower
                    // side gets 5 and the higher side gets 7. The float cast rounds u.
                    var sample = new LcmsSample(peak.MZ, (float)u);
                    areaLowerMass += samples[i - 1].ConnectingArea(sample);
                    areaHigherMass += sample.ConnectingArea(samples[i]);
                }

                // The pre-increment skips the pair already split around the peak.
                for (++i; i < samples.Count; ++i)
                {
                    areaHigherMass += samples[i - 1].ConnectingArea(samples[i]);
                }
            }

            return new PeakModel(peak.MZ, (float)peak.Intensity, (float)areaLowerMass, (float)areaHigherMass);
        }

        private LcmsSample CalculatePeakPosition()
        {
            // Determine the first approximation of tht peak position at an artificial
            // measurement of the center of mass.
            double totalMassWeighting = 0d;
            double centerOfMass = 0d;
            double mostIntense = 0d;
            int mostIntenseIndex = 0;
            int i = 0;
            foreach (var sample in samples)
            {
                var intensity = sample.Intensity;
                // The strict > keeps the first of several equal maxima. If no intensity is above
                // 0, the index stays 0 and the peak intensity stays 0.
                if (intensity > mostIntense)
                {
                    mostIntense = intensity;
                    mostIntenseIndex = i;
                }

                var massWeight = PeakModel.MassWeighting(intensity);
                totalMassWeighting += massWeight;
                centerOfMass += sample.MZ * massWeight;
                ++i;
            }

            double peakMass;
            // A maximum at either end uses that sample's own MZ; only an interior maximum uses the
            // weighted centre. An empty builder reaches samples[0] here and throws.
            if (mostIntenseIndex == 0 || mostIntenseIndex == samples.Count - 1)
            {
                peakMass = samples[mostIntenseIndex].MZ;
            }
            else
            {
                peakMass = centerOfMass / totalMassWeighting;
            }

            // The peak intensity is the highest measured intensity, not a value interpolated at
            // peakMass.
            return new LcmsSample(peakMass, mostIntense);
        }
    }
}
