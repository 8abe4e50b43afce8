/*
 * Holds one scan's parallel mass and intensity lists along with its scan number, data type and
 * polarity. The Masses setter keeps both lists the same length. SortClosePoints reorders only
 * neighbouring points whose masses lie within MinimumMassDifference, and it swaps the mass and the
 * intensity together so that each pair stays aligned.
 */
using System;


namespace WcfRawDataReaderService
{
    public class IndexedScan
    {
        /// <summary>
        /// Masses closer than this are treated as close enough to be reordered. For example,
        /// 100.0005 followed by 100.0001 differ by 0.0004 and are swapped, while 100.5 before 100.2
        /// is left alone.
        /// </summary>
        private const double MinimumMassDifference = 0.001;

        private MassValues masses;

        private readonly IntensityValues intensities;

        private readonly int scanNumber;

        public ScanDataType IndicatedDataType
        {
            get;
            private set;
        }

        public IonizationPolarity Polarity
        {
            get;
            private set;
        }

        public IndexedScan(ScanDataType indicatedDataType, MassValues masses, IntensityValues intensities, int scanNumber, IonizationPolarity polarity)
        {
            // Intensities must be assigned before Masses, because the Masses setter checks its
            // value against intensities.Count.
            this.intensities = intensities;
            this.scanNumber = scanNumber;
            this.Masses = masses;
            this.IndicatedDataType = indicatedDataType;
            this.Polarity = polarity;
        }

        public int ScanNumber
        {
            get
            {
                return scanNumber;
            }
        }

        public MassValues Masses
        {
            get
            {
                return masses;
            }
            set
            {
                // A mass list of a different length is rejected, so each index pairs exactly one
                // mass with one intensity.
                if (value.Count != intensities.Count)
                {
                    throw new ArgumentException("Masses and intensity lengths do not match");
                }
                masses = value;
            }
        }

        public IntensityValues Intensities
        {
            get
            {
                return intensities;
            }
        }

        public TimeSpan RetentionTime
        {
            get
            {
                return intensities.RetentionTime;
            }
        }

        public int Count
        {
            get
            {
                return intensities.Count;
            }
        }

        /// <summary>
        /// Makes passes over adjacent pairs until a pass makes no swap, so a run of close,
        /// out-of-order masses ends up in ascending order.
        /// </summary>
        public void SortClosePoints() {

            bool swappedPoints;
          
            do {
                swappedPoints = false;

                for (int x = 0; x < (this.Count - 1); x++) {
                    if (this.NeedToSwap(x)) {
                        this.SwapPoints(x);
                        swappedPoints = true;
                    }
                }

            } while (swappedPoints);
        }

        private bool NeedToSwap(int index)
        {
            double curMass = masses[index];
            double nextMass = masses[index + 1];

            return Math.Abs(curMass - nextMass) < MinimumMassDifference && curMass > nextMass;
        }

        private void SwapPoints(int index)
        {
            masses.SwapMasses(index, index + 1);
            intensities.SwapIntensities(index, index + 1);
        }
    }
}
