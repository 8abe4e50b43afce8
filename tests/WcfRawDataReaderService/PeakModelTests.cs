/*
 * Checks the peak model: building a peak from LC-MS samples, merging two peaks, their equal-area
 * intersection point, creation from width and abundance, mass coverage, and the trapezium area
 * between two samples.
 */
using WcfRawDataReaderService;
using Xunit;

namespace Tests.WcfRawDataReaderService
{
    public class PeakModelTests
    {
        private static void AssertPeak(double mz, double intensity, double lowerArea, double higherArea, PeakModel peak)
        {
            Assert.Equal(mz, peak.MZ, 4);
            Assert.Equal(intensity, peak.Intensity, 4);
            Assert.Equal(lowerArea, peak.LowerArea, 4);
            Assert.Equal(higherArea, peak.HigherArea, 4);
        }

        [Fact]
        public void BuilderPlacesTheApexAtTheCubedIntensityCentreAndSplitsTheAreaThere()
        {
            // Weighting masses by cubed intensity gives (2·8 + 3·1)/(8 + 1) = 19/9, while the
            // intensity stays at the highest sample, 2. The total area 1 + 1.5 + 0.5 = 3 is split
            // at 19/9, where the line from (2,2) to (3,1) is at 17/9, giving a lower area of 1 +
            // (1/9)(2 + 17/9)/2 = 197/162.
            var builder = new PeakModelBuilder(new LcmsSample(1, 0));
            builder.Add(new LcmsSample(2, 2), false);
            builder.Add(new LcmsSample(3, 1), false);
            builder.Add(new LcmsSample(4, 0), false);

            AssertPeak(19d / 9, 2, 197d / 162, 289d / 162, builder.CreatePeakModel());
        }

        [Fact]
        public void BuilderPlacesTheApexAtAnEndSampleWhenThatIsTheMostIntense()
        {
            // The cubed-intensity centre would be 98/36, but the most intense sample is the last
            // one, so the apex sits on it at 3 and the whole area 1.5 + 2.5 = 4 lies below.
            var builder = new PeakModelBuilder(new LcmsSample(1, 1));
            builder.Add(new LcmsSample(2, 2), false);
            builder.Add(new LcmsSample(3, 3), false);

            AssertPeak(3, 3, 4, 0, builder.CreatePeakModel());
        }

        [Fact]
        public void MergeResplitsBothPeaksAtTheirWeightedMass()
        {
            // The merged mass is again weighted by cubed intensity, (10·64 + 12·8)/72 = 92/9; the
            // higher intensity is kept, and the areas 2 + 2 are re-split as 137/81 and 187/81,
            // mirrored when the intensities swap.
            var intense = new PeakModel(10, 4, 1, 1);
            var weak = new PeakModel(12, 2, 1, 1);

            AssertPeak(92d / 9, 4, 137d / 81, 187d / 81, PeakModel.Merge(intense, weak));
            AssertPeak(106d / 9, 4, 187d / 81, 137d / 81, PeakModel.Merge(new PeakModel(10, 2, 1, 1), new PeakModel(12, 4, 1, 1)));
        }

        [Fact]
        public void EqualAreaIntersectionPointKeepsTheFacingAreas()
        {
            var right = new PeakModel(12, 2, 1, 1);
            Assert.Equal(new LcmsSample(11, 0), new PeakModel(10, 0, 0, 0).EqualAreaIntersectionPoint(right));

            var largerLeft = new PeakModel(10, 2, 1, 3).EqualAreaIntersectionPoint(new PeakModel(13, 2, 1.5f, 1));
            Assert.Equal(12, largerLeft.MZ, 6);
            Assert.Equal(1, largerLeft.Intensity, 6);

            var largerRight = new PeakModel(10, 2, 1, 1.5f).EqualAreaIntersectionPoint(new PeakModel(13, 2, 3, 1));
            Assert.Equal(11, largerRight.MZ, 6);
            Assert.Equal(1, largerRight.Intensity, 6);
        }

        [Fact]
        public void PeakFromWidthAndAbundanceIsThatWideAtHalfHeightWithTheAbundanceAsArea()
        {
            // Read as a triangle, a half-height width of 0.5 means a base of 1, so an area of 4
            // needs a height of 8, split 2 and 2.
            var peak = PeakModel.FromWidthAndAbundance(100, 4, 0.5);

            AssertPeak(100, 8, 2, 2, peak);
            Assert.Equal(1, peak.Width, 6);
        }

        [Fact]
        public void SurroundsAndCoversMassCompareTheMassLimits()
        {
            // Read as triangles spanning mass ± 2·area/intensity, wide spans 8 to 12 inclusive and
            // narrow spans 10 to 11.
            var wide = new PeakModel(10, 2, 2, 2);
            var narrow = new PeakModel(10.5, 4, 1, 1);

            Assert.True(wide.Surrounds(narrow));
            Assert.False(narrow.Surrounds(wide));
            Assert.True(wide.CoversMass(8));
            Assert.True(wide.CoversMass(12));
            Assert.False(wide.CoversMass(12.5));
            Assert.False(wide.CoversMass(7.5));
        }

        [Fact]
        public void ConnectingAreaIsTheTrapeziumBetweenTwoSamples()
        {
            Assert.Equal(6, new LcmsSample(1, 2).ConnectingArea(new LcmsSample(3, 4)));
            Assert.Equal(6, new LcmsSample(3, 4).ConnectingArea(new LcmsSample(1, 2)));
        }
    }
}
