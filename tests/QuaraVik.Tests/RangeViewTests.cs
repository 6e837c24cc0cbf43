/*
 * Checks RangeView<int>, which holds disjoint ranges in ascending order. Add merges a new range
 * with any range it overlaps or touches. Subtract cuts a range out and reports whether anything
 * changed, and CalculateIntersections clips the held ranges to a window.
 */
using System.Linq;
using RenteNor.Library.Collections;
using Xunit;

namespace QuaraVik.Tests
{
    public class RangeViewTests
    {
        static Range<int>[] Ranges(params int[] bounds)
        {
            // Bounds are read in pairs, so (1, 10, 15, 16) gives 1–10 and 15–16; an odd last bound
            // is dropped.
            return Enumerable.Range(0, bounds.Length / 2).Select(i => new Range<int>(bounds[2 * i], bounds[2 * i + 1])).ToArray();
        }

        [Fact]
        public void AddMergesSubtractSplitsAndIntersectionsAreCut()
        {
            var view = new RangeView<int>();
            view.Add(1, 3);
            view.Add(7, 9);
            view.Add(3, 7);     // bridges two ranges
            view.Add(9, 10);    // touches the end
            view.Add(20, 22);
            view.Add(15, 16);   // falls between two ranges
            view.Add(2, 4);     // already held
            Assert.Equal(Ranges(1, 10, 15, 16, 20, 22), view.ToArray());

            // Shared end points stay in the pieces: cutting 4–5 out of 1–10 gives 1–4 and 5–10,
            // and the next cut trims 5–10 to 5–8.
            Assert.True(view.Subtract(4, 5));   // splits
            Assert.True(view.Subtract(8, 12));  // trims
            Assert.False(view.Subtract(17, 19));
            Assert.Equal(Ranges(1, 4, 5, 8, 15, 16, 20, 22), view.ToArray());

            // The window 3–12 clips 1–4 to 3–4 and keeps 5–8 whole; 10–12 meets no held range.
            Assert.Equal(Ranges(3, 4, 5, 8), view.CalculateIntersections(new Range<int>(3, 12)));
            Assert.Empty(view.CalculateIntersections(new Range<int>(10, 12)));
        }

        [Fact]
        public void AddMergingIntoALaterRangeKeepsTheMergedUpperBound()
        {
            var view = new RangeView<int>();
            view.Add(1, 3);
            view.Add(5, 6);
            // 2–4 extends 1–3 to 1–4 but stays short of 5, so 5–6 is kept apart and the merged
            // range keeps its new upper bound 4.
            view.Add(2, 4);
            Assert.Equal(Ranges(1, 4, 5, 6), view.ToArray());
        }

        [Fact]
        public void SubtractKeepsARangeThatOnlyTouchesIt()
        {
            var view = new RangeView<int>();
            view.Add(1, 5);
            Assert.False(view.Subtract(5, 7));
            Assert.Equal(Ranges(1, 5), view.ToArray());
        }

        [Fact]
        public void ForeachYieldsEachRangeAndEnds()
        {
            var view = new RangeView<int>();
            view.Add(1, 2);
            view.Add(4, 5);
            // Take(5) over two ranges must still yield only two, so the enumeration has to end
            // instead of repeating.
            Assert.Equal(Ranges(1, 2, 4, 5), view.Take(5).ToArray());
        }
    }
}
