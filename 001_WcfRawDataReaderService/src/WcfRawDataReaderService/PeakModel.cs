namespace WcfRawDataReaderService
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Summary of an LC peak that may be used to generate a mass spectrum for a scan
    /// with mass spectrometry. It represents one peak in an LC replacing many samples
    /// per mass per time point in a raw data file.
    /// The units for MZ and Intensity here are 'Daltons' and 'counting statistics'
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "It is equal when all members are equal.")]
    public struct PeakModel
    {
        private readonly float mz;

        // The intensity of the mass spectrum at MZ.
        private readonly float intensity;
        private readonly float lowMassArea;
        private readonly float highMassArea;

        /// <summary>
        /// Initializes a new instance of the PeakModel class.
        /// </summary>
        /// <param name="mz">MZ at its highest intensity.</param>
        /// <param name="intensity">Intensity at its highest intensity.</param>
        /// <param name="lowMassArea">Area at low masses (at other masses than MZ).</param>
        /// <param name="highMassArea">Area at high masses (at other masses than MZ).</param>
        public PeakModel(double mz, float intensity, float lowMassArea, float highMassArea)
        {
            // Narrowed to float, so the stored mass keeps only about seven significant digits, and
            // MZ later returns that rounded value.
            this.mz = (float)mz;
            this.intensity = intensity;
            this.lowMassArea = lowMassArea;
            this.highMassArea = highMassArea;
        }

        /// <summary>
        /// Initializes a new instance of the PeakModel class.
        /// </summary>
        /// <param name="peakModel">A peak model instance to copy.</param>
        public PeakModel(PeakModel peakModel)
        {
            this.mz = peakModel.mz;
            this.intensity = peakModel.intensity;
            this.lowMassArea = peakModel.lowMassArea;
            this.highMassArea = peakModel.highMassArea;
        }

        /// <summary>
        /// Creates a PeakModel object using mass peak width at 0.5 fraction of height.
        /// </summary>
        /// <param name="mz">The MZ value of a peak.</param>
        /// <param name="abundance">The abundance of the peak. Proportional to intensity with fixed width.</param>
        /// <param name="peakWidth">The width of the peak at 0.5 fraction of maximum of height.</param>
        /// <returns>A new instance of the PeakModel class.</returns>
        public static PeakModel FromWidthAndAbundance(double mz, double abundance, double peakWidth)
        {
            // Each side of the peak gets half of the abundance as its area.
            var halfArea = (float)(abundance / 2);

            // Each side is treated as a triangle. Abundance 4 and width 0.5 give intensity 8 and
            // side areas 2, so each side is 2 * 2 / 8 = 0.5 wide and the full base is 1. A zero
            // width gives an infinite or NaN intensity.
            var intensity = (float)(abundance / peakWidth);
            return new PeakModel(mz, intensity, halfArea, halfArea);
        }

        /// <summary>
        /// Checks whether an two objects are identical.
        /// </summary>
        /// <param name="obj">The object to check.</param>
        /// <returns>True if they have the same properties.</returns>
        public bool Equals(PeakModel obj)
        {
            // This is an exact float comparison, so a NaN field makes a peak unequal even to
            // itself.
            return obj.mz == this.mz
                && obj.intensity == this.intensity
                && obj.lowMassArea == this.lowMassArea
                && obj.highMassArea == this.highMassArea;
        }

        /// <summary>
        /// Checks whether this object is equal to a passed object.
        /// </summary>
        /// <param name="obj">The object to check.</param>
        /// <returns>True if they have the same properties.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed PeakModel can match; any other type gives false, even when it holds the
            // same values.
            if (obj == null || obj.GetType() != typeof(PeakModel))
            {
                return false;
            }

            return Equals((PeakModel)obj);
        }

        /// <summary>
        /// Implements the equals operator.
        /// </summary>
        /// <param name="one">One side of the comparison.</param>
        /// <param name="two">The other side of the comparison.</param>
        /// <returns>True if one is equal to two.</returns>
        public static bool operator ==(PeakModel one, PeakModel two)
        {
            return one.Equals(two);
        }

        /// <summary>
        /// Implements the not equals operator.
        /// </summary>
        /// <param name="one">One side of the comparison.</param>
        /// <param name="two">The other side of the comparison.</param>
        /// <returns>True if one is not equal to two.</returns>
        public static bool operator !=(PeakModel one, PeakModel two)
        {
            return !one.Equals(two);
        }

        /// <summary>
        /// Calculates the hash result from all of the content.
        /// </summary>
        /// <returns>The hash of m/z, intensity, low area and high area.</returns>
        public override int GetHashCode()
        {
            // Mixes exactly the four fields that Equals compares, so equal peaks get equal hashes.
            return (((((this.mz.GetHashCode() * 397) ^ this.intensity.GetHashCode()) * 397)
                    ^ this.lowMassArea.GetHashCode()) * 397) ^ highMassArea.GetHashCode();
        }

        /// <summary>
        /// Calculates the point between this peak and a peak at higher masses at which the
        /// straight line sides of both peaks meet, keeping the areas of the facing sides.
        /// </summary>
        /// <param name="higherMassPeak">The peak at higher masses.</param>
        /// <returns>The point at which the lines intersect.</returns>
        public LcmsSample EqualAreaIntersectionPoint(PeakModel higherMassPeak)
        {
            // Working in doubles, since the solution involves squares of the areas.
            double areaLeft = 2 * this.HigherArea;
            // Doubling turns a triangular side's area into width times height, which the trapezium
            // sums below need.
            double areaRight = 2 * higherMassPeak.LowerArea;

            double massDistance = higherMassPeak.MZ - this.MZ;
            double leftPeakIntensity = this.Intensity;
            double rightPeakIntensity = higherMassPeak.Intensity;
            // With no left intensity, the result is the foot of the right peak's low side at zero
            // intensity. A right peak at 12 with intensity 2 and low area 1 gives mass 11.
            if (leftPeakIntensity == 0)
            {
                return new LcmsSample(higherMassPeak.LowerMZ, 0d);
            }

            // The facing sides become trapezia that keep their areas: x - MZ = areaLeft / (h +
            // leftIntensity) and right MZ - x = areaRight / (h + rightIntensity). Setting the sum
            // equal to massDistance and clearing fractions gives a*h*h + b*h + c = 0 for the
            // meeting intensity h.
            double a = -massDistance;
            double b = areaLeft + areaRight - (massDistance * (leftPeakIntensity + rightPeakIntensity));
            double c = (areaLeft * rightPeakIntensity) + (areaRight * leftPeakIntensity)
                       - (massDistance * leftPeakIntensity * rightPeakIntensity);
            // A negative discriminant makes Sqrt return NaN, and that NaN then reaches the
            // returned sample.
            double squareRoot = Math.Sqrt((b * b) - (4d * a * c));

            // When massDistance is positive, a is negative and this is the larger root. Example:
            // areas 6 and 3, distance 3 and intensities 2 and 2 give a = -3, b = -3, c = 6, so h =
            // (3 - 9) / -6 = 1.
            double intensitySplit = ((-b) - squareRoot) / (2d * a);
            // With a negative, a negative larger root means the smaller root is negative too, so
            // the Max below then yields zero.
            if (intensitySplit < 0d)
            {
                // Use the other root of the quadratic, but never below zero.
                intensitySplit = Math.Max(0, ((-b) + squareRoot) / (2d * a));
            }

            // Both returns give the same mass in exact arithmetic; the side with the larger area
            // is used. In the example above, 10 + 6 / (1 + 2) = 12.
            if (areaLeft > areaRight)
            {
                return new LcmsSample(this.MZ + (areaLeft / (intensitySplit + leftPeakIntensity)), intensitySplit);
            }

            return new LcmsSample(higherMassPeak.MZ - (areaRight / (intensitySplit + rightPeakIntensity)), intensitySplit);
        }

        /// <summary>
        /// Gets MZ at its highest intensity.
        /// </summary>
        public float MZ
        {
            get { return this.mz; }
        }

        /// <summary>
        /// Gets intensity at its highest intensity.
        /// </summary>
        public float Intensity
        {
            get { return this.intensity; }
        }

        /// <summary>
        /// Gets total area under the curve.
        /// </summary>
        public float Area
        {
            get { return this.lowMassArea + this.highMassArea; }
        }

        /// <summary>
        /// Gets area under the curve at lower masses.
        /// </summary>
        public float LowerArea
        {
            get { return this.lowMassArea; }
        }

        /// <summary>
        /// Gets area under the curve at higher masses.
        /// </summary>
        public float HigherArea
        {
            get { return this.highMassArea; }
        }
        
        /// <summary>
        /// Gets the mass at which the low mass side of the peak reaches zero. 
        /// </summary>
        public double LowerMZ
        {
            get { return this.MZ - LowMZWidth; }
        }

        /// <summary>
        /// Gets the LowMZWidth value.
        /// </summary>
        public double LowMZWidth
        {
            // A side is a triangle whose height is the intensity, so its base is twice its area
            // over the intensity: area 1 at intensity 2 is 1 wide. Zero intensity gives an
            // infinite or NaN width.
            get { return 2d * this.lowMassArea / this.intensity; } 
        }

        /// <summary>
        /// Gets the mass at which the high mass side of the peak reaches zero. 
        /// </summary>
        public double HigherMZ
        {
            get { return this.MZ + this.HighMZWidth; }
        }

        /// <summary>
        /// Gets the HighMZWidth value.
        /// </summary>
        public double HighMZWidth
        {
            get { return 2d * this.highMassArea / this.intensity; }
        }

        /// <summary>
        /// Checks whether this peak surrounds the other model completely.
        /// </summary>
        /// <param name="peakModel">The peak model to check with.</param>
        /// <returns>True if this completely surrounds the other peak.</returns>
        public bool Surrounds(PeakModel peakModel)
        {
            // Limits are inclusive, so two peaks with identical limits surround each other.
            return this.LowerMZ <= peakModel.LowerMZ && this.HigherMZ >= peakModel.HigherMZ;
        }

        /// <summary>
        /// Merges two peak model instances into one. The new MZ is the intensity weighted
        /// mean of both MZ values; both peaks have their areas resplit at that MZ.
        /// </summary>
        /// <param name="left">The peak model sampled first.</param>
        /// <param name="right">The peak model sampled subsequently.</param>
        /// <returns>The peak model instance after all special processing has been carried out.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "False positive. The array is not null.")]
        public static PeakModel Merge(PeakModel left, PeakModel right)
        {
            double massWeight1 = MassWeighting(left.Intensity);
            double massWeight2 = MassWeighting(right.Intensity);

            // Cubed weights favour the stronger peak heavily. Intensities 4 and 2 at masses 10 and
            // 12 weigh 64 and 8, giving (640 + 96) / 72 = 92 / 9. If both intensities are zero,
            // the mass is NaN.
            double newMz = ((left.MZ * massWeight1) + (right.MZ * massWeight2)) / (massWeight1 + massWeight2);

            // Split the areas of both peaks again at the new MZ.
            var peak1 = ResplitAreasAndAdjustMZ(left, newMz);
            var peak2 = ResplitAreasAndAdjustMZ(right, newMz);

            // Choose the highest of each result (although in most cases it will be from
            // the same source).
            var intensity = Math.Max(peak1.intensity, peak2.Intensity);

            // Subtotal the high and lowlands.
            var lowMassArea = peak1.lowMassArea + peak2.LowerArea;
            // Resplitting keeps each peak's total area, so the merged area is the sum of both
            // input areas, up to float rounding.
            var highMassArea = peak1.highMassArea + peak2.HigherArea;

            // Both resplit peaks sit at newMz, so peak1.mz is the merged mass, narrowed to float.
            return new PeakModel(peak1.mz, intensity, lowMassArea, highMassArea);
        }

        /// <summary>
        /// The weighting used to merge two PeakModels: the cube of the intensity.
        /// </summary>
        /// <param name="intensity">The intensity of the peak.</param>
        /// <returns>The mass weighting.</returns>
        public static double MassWeighting(double intensity)
        {
            // A peak twice as intense counts eight times as much.
            return intensity * intensity * intensity;
        }

        /// <summary>
        /// Returns whether newMZ lies between the low and high MZ limits of this peak.
        /// </summary>
        /// <param name="newMz">The value to check.</param>
        /// <returns>True if the MZ is contained between the low and high MZ limits as described.</returns>
        public bool CoversMass(double newMz)
        {
            return this.LowerMZ <= newMz && this.HigherMZ >= newMz;
        }

        /// <summary>
        /// Create a new PeakModel from the given values.
        /// </summary>
        /// <param name="adjustedMZ">The new MZ.</param>
        /// <returns>A peak model instance at the new MZ position.</returns>
        public PeakModel CopyWithAdjustedMZ(double adjustedMZ)
        {
            return new PeakModel(adjustedMZ, this.intensity, this.lowMassArea, this.highMassArea);
        }

        /// <summary>
        /// Gets the width between the low and high MZ values.
        /// </summary>
        public double Width
        {
            get { return this.HigherMZ - this.LowerMZ; }
        }

        /// <summary>
        /// Moves the apex to shiftedMz while keeping intensity and total area. The low area becomes
        /// the part of the original triangular shape lying below shiftedMz, and the rest goes to
        /// the high side.
        /// </summary>
        private static PeakModel ResplitAreasAndAdjustMZ(PeakModel resplit, double shiftedMz)
        {
            // Split the area of the peak again at the shifted mass, treating the
            // sides of the peak as straight lines.
            double massDelta = shiftedMz - resplit.mz;
            double lowMassArea = 0d;
            double highMassArea = 0d;
            // A shift that reaches the foot of a side puts the whole area on one side; the
            // comparisons are inclusive.
            if (-massDelta >= resplit.LowMZWidth)
            {
                // The peak is entirely higher than the resplit point.
                highMassArea = resplit.Area;
            }
            else if (massDelta >= resplit.HighMZWidth)
            {
                // The peak is entirely lower than the resplit point.
                lowMassArea = resplit.Area;
            }
            else if (massDelta < 0)
            {
                // The resplit point is below the peak center, so part of the
                // low mass area moves to the high mass side.
                highMassArea = resplit.highMassArea;
                double area = 0d;
                if (resplit.lowMassArea > 0)
                {
                    // The part of the low triangle still below the new point is a smaller triangle
                    // with base LowMZWidth + massDelta. Its area expands to A + I*d + I*I*d*d /
                    // (4*A). A side with no area keeps nothing.
                    area = resplit.lowMassArea
                           + (resplit.intensity * massDelta
                              * ((0.25 * resplit.intensity * massDelta / resplit.lowMassArea) + 1));
                }

                lowMassArea = area;
                highMassArea += resplit.lowMassArea - area;
            }
            else
            {
                // The resplit point is above the peak center, so part of the
                // high mass area moves to the low mass side.
                lowMassArea = resplit.lowMassArea;
                double area = 0d;
                if (resplit.highMassArea > 0)
                {
                    // This mirrors the low side. Example: a peak at 10 with intensity 4 and areas
                    // 1 and 1, moved to 92 / 9 (d = 2 / 9), keeps 1 - 56 / 81 = 25 / 81 high and
                    // adds 56 / 81 to the low side.
                    area = resplit.highMassArea
                           + (resplit.intensity * massDelta
                              * ((0.25 * resplit.intensity * massDelta / resplit.highMassArea) - 1));
                }

                highMassArea = area;
                lowMassArea += resplit.highMassArea - area;
            }
            
            // Areas are narrowed back to float here.
            return new PeakModel(shiftedMz, resplit.intensity, (float)lowMassArea, (float)highMassArea);
        }
    }
}
