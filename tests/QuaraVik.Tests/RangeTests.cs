/*
 * Checks Range<int> with inclusive bounds. TryGetIntersection must give the overlap for partial,
 * containing and contained ranges, and false with a null result for disjoint ones. InRange accepts
 * both end points, and accepts a range only when it lies wholly inside.
 */
using RenteNor.Library.Collections;
using Xunit;

namespace QuaraVik.Tests
{
    public class RangeTests
    {
        [Fact]
        public void IntersectionAndInRangeCoverEveryOverlap()
        {
            var range = new Range<int>(3, 6);
            Range<int> result;
            Assert.True(range.TryGetIntersection(new Range<int>(5, 9), out result));
            Assert.Equal(new Range<int>(5, 6), result);
            Assert.True(range.TryGetIntersection(new Range<int>(1, 4), out result));
            Assert.Equal(new Range<int>(3, 4), result);
            Assert.True(range.TryGetIntersection(new Range<int>(1, 9), out result));
            Assert.Equal(new Range<int>(3, 6), result);
            Assert.True(new Range<int>(1, 9).TryGetIntersection(range, out result));
            Assert.Equal(new Range<int>(3, 6), result);
            // 7–9 starts one past the upper bound 6, so nothing overlaps.
            Assert.False(range.TryGetIntersection(new Range<int>(7, 9), out result));
            Assert.Null(result);

            Assert.True(range.InRange(3) && range.InRange(6));
            Assert.False(range.InRange(2) || range.InRange(7));
            Assert.True(range.InRange(new Range<int>(4, 6)));
            Assert.False(range.InRange(new Range<int>(4, 7)));
        }
    }
}
