/*
 * Holds a set of Range<TRange> values in a linked list and edits the list in place. Add either
 * inserts a range or merges it with the ranges it meets into one spanning range. Subtract cuts a
 * range out, replacing each affected node with the pieces left on either side of the cut. The
 * queries walk from the first node, and CalculateIntersections and Subtract stop early, relying on
 * the order in which Add places nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenteNor.Library.Collections
{
    public class RangeView<TRange>
        : System.Collections.Generic.IEnumerable<Range<TRange>> where TRange : System.IComparable<TRange>
    {
        #region ctor
        public RangeView()
        {
            InnerList = new System.Collections.Generic.LinkedList<Range<TRange>>();
        }
        #endregion
        #region Private
        /// <summary>
        /// Node order is what lets the scans stop early. Scanning from the head, Add inserts a new
        /// range before the first node for which EndsBeforeLower holds, unless an earlier node
        /// intersects it, and CalculateIntersections stops at the first such node.
        /// </summary>
        private System.Collections.Generic.LinkedList<Range<TRange>> InnerList { get; set; }
        #endregion
        #region Public Methods
        public Range<TRange>[] ToArray()
        {
            return this.InnerList.ToArray<Range<TRange>>();
        }

        public void CopyTo(IList<Range<TRange>> list)
        {
            if (list == null) throw new ArgumentNullException("list");

            foreach (Range<TRange> item in this.InnerList)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Scans nodes until one intersects. Unlike CalculateIntersections it never stops early, so
        /// it makes a full pass when nothing matches.
        /// </summary>
        public bool Intersects(Range<TRange> range)
        {
            bool result = false;
            LinkedListNode<Range<TRange>> node = this.InnerList.First;
            while (node != null && !result)
            {
                if (node.Value.Intersects(range))
                    result = true;
                else
                    node = node.Next;
            }
            return result;
        }

        public Range<TRange>[] CalculateIntersections(Range<TRange> range)
        {
            if (range == null) throw new ArgumentNullException("range");

            // An empty view returns a fresh empty array. Otherwise the buffer starts at capacity
            // min(count, 3), for example 1 for a one-node view.
            if (this.InnerList.Count == 0) return new Range<TRange>[0];

            IList<Range<TRange>> temp =
                new List<Range<TRange>>(Math.Min(this.InnerList.Count, 3));

            CalculateIntersections(range, temp);

            return temp.ToArray();
        }

        /// <summary>
        /// Appends intersections to output without clearing it. The result is true whenever output
        /// ends non-empty, which includes items it already held before the call.
        /// </summary>
        public bool CalculateIntersections(Range<TRange> range, IList<Range<TRange>> output)
        {
            if (range == null) throw new ArgumentNullException("range");
            if (output == null) throw new ArgumentNullException("output");

            Range<TRange> intersection;
            LinkedListNode<Range<TRange>> node = this.InnerList.First;
            while (node != null)
            {
                // Once a node satisfies EndsBeforeLower for the query, the walk ends there,
                // because later nodes are taken to lie beyond it too.
                if (node.Value.EndsBeforeLower(range))
                {
                    node = null;
                }
                else
                {
                    if (node.Value.TryGetIntersection(range, out intersection))
                    {
                        output.Add(intersection);
                    }
                    node = node.Next;
                }
            }

            return output.Count > 0;
        }

        public void Clear()
        {
            this.InnerList.Clear();
        }

        public void Add(TRange lower, TRange upper)
        {
            Add(new Range<TRange>(lower, upper));
        }

        /// <summary>
        /// Walks from the first node until the range is placed, and addedToRange ends the loop. The
        /// final AddLast handles a range for which no node triggered an insertion or a merge.
        /// </summary>
        public void Add(Range<TRange> rangeToAdd)
        {
            bool addedToRange = false;
            LinkedListNode<Range<TRange>> node = this.InnerList.First;
            while (node != null && !addedToRange)
            {
                if (node.Value.EndsBeforeLower(rangeToAdd))
                {
                    InnerList.AddBefore(node, new LinkedListNode<Range<TRange>>(rangeToAdd));
                    addedToRange = true;
                }
                else if (node.Value.Intersects(rangeToAdd))
                {
                    // When InRange reports that the new range lies inside the existing node,
                    // nothing changes and the walk ends.
                    if (node.Value.InRange(rangeToAdd))
                    {
                        addedToRange = true;
                    }
                    else
                    {
                        // minLower and maxUpper are the bounds of the union of the two ranges. The
                        // existing node is removed, and the merged range is placed further along
                        // the list.
                        TRange minLower = Range<TRange>.Min(node.Value.Lower, rangeToAdd.Lower);
                        TRange maxUpper = Range<TRange>.Max(node.Value.Upper, rangeToAdd.Upper);

                        node = RemoveAndFetchNext(node);
                        // Each following node is absorbed until one holds maxUpper, whose upper
                        // bound then ends the merged range, or one starts below maxUpper, before
                        // which the merged range is inserted. The nodes passed on the way are
                        // removed.
                        while (node != null && !addedToRange)
                        {
                            if (node.Value.InRange(maxUpper))
                            {
                                // The node that contains maxUpper is replaced by a single range
                                // from minLower to that node's own upper bound, so its tail is
                                // kept.
                                InnerList.AddBefore(node, new LinkedListNode<Range<TRange>>(new Range<TRange>(minLower, node.Value.Upper)));
                                InnerList.Remove(node);
                                addedToRange = true;
                            }
                            else if (Range<TRange>.IsLessThan(node.Value.Lower, maxUpper))
                            {
                                InnerList.AddBefore(node, new LinkedListNode<Range<TRange>>(new Range<TRange>(minLower, maxUpper)));
                                addedToRange = true;
                            }
                            else
                            {
                                node = RemoveAndFetchNext(node);
                            }
                        }
                        // If the walk ran off the end of the list, the merged range goes last.
                        if (!addedToRange)
                        {
                            InnerList.AddLast(new LinkedListNode<Range<TRange>>(new Range<TRange>(minLower, maxUpper)));
                            addedToRange = true;
                        }
                    }
                }
                else
                {
                    node = node.Next;
                }
            }

            if (!addedToRange)
            {
                InnerList.AddLast(new LinkedListNode<Range<TRange>>(rangeToAdd));
            }
        }

        public bool Subtract(TRange lower, TRange upper)
        {
            return Subtract(new Range<TRange>(lower, upper));
        }

        /// <summary>
        /// A zero-span range changes nothing and returns false. Otherwise the result is true if any
        /// node was split or removed.
        /// </summary>
        public bool Subtract(Range<TRange> rangeToSubract)
        {
            bool altered = false;

            if (!rangeToSubract.HasZeroSpan)
            {
                LinkedListNode<Range<TRange>> node = this.InnerList.First;
                while (node != null)
                {
                    // The walk ends at the first node for which the subtracted range
                    // StartsOnOrAfterUpper, relying on node order as the other scans do.
                    if (rangeToSubract.StartsOnOrAfterUpper(node.Value))
                    {
                        node = null;
                    }
                    else if (rangeToSubract.EndsAfterLower(node.Value))
                    {
                        Range<TRange> buffer;
                        // Both remainders go before the current node, the left piece first and
                        // then the right piece. For example, when BetweenBounds is true for both
                        // ends, subtracting [12,15] from [10,20] leaves [10,12] followed by
                        // [15,20].
                        if (SplitLeft(node.Value, rangeToSubract, out buffer))
                            InnerList.AddBefore(node, new LinkedListNode<Range<TRange>>(buffer));
                        if (SplitRight(node.Value, rangeToSubract, out buffer))
                            InnerList.AddBefore(node, new LinkedListNode<Range<TRange>>(buffer));

                        // Moving past the removed node means the pieces just inserted before it
                        // are not visited again.
                        node = RemoveAndFetchNext(node);
                        altered = true;
                    }
                    else
                    {
                        node = node.Next;
                    }
                }
            }
            return altered;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Yields the part of existingRange from its own lower bound up to the subtracted range's
        /// lower bound, and only when BetweenBounds places that lower bound inside existingRange.
        /// </summary>
        private bool SplitLeft(Range<TRange> existingRange, Range<TRange> rangeToSubtract, out Range<TRange> result)
        {
            result = null;
            bool createSplit = false;
            if (existingRange.BetweenBounds(rangeToSubtract.Lower))
            {
                result = new Range<TRange>(existingRange.Lower, rangeToSubtract.Lower);
                createSplit = true;
            }
            return createSplit;
        }
        /// <summary>
        /// Mirror of SplitLeft: yields the part from the subtracted range's upper bound to
        /// existingRange's upper bound, and only when BetweenBounds places that upper bound inside
        /// existingRange.
        /// </summary>
        private bool SplitRight(Range<TRange> existingRange, Range<TRange> rangeToSubtract, out Range<TRange> result)
        {
            result = null;
            bool createSplit = false;
            if (existingRange.BetweenBounds(rangeToSubtract.Upper))
            {
                result = new Range<TRange>(rangeToSubtract.Upper, existingRange.Upper);
                createSplit = true;
            }
            return createSplit;
        }

        private LinkedListNode<Range<TRange>> RemoveAndFetchNext(System.Collections.Generic.LinkedListNode<Range<TRange>> itemToRemove)
        {
            // Next must be read before Remove, because a removed LinkedListNode reports null for
            // Next.
            System.Collections.Generic.LinkedListNode<Range<TRange>> result = itemToRemove.Next;
            this.InnerList.Remove(itemToRemove);
            return result;
        }
        #endregion

        #region IEnumerable<Range<TRange>> Members

        /// <summary>
        /// Changing the view during enumeration makes MoveNext throw InvalidOperationException,
        /// because the wrapped LinkedList enumerator checks the list's version.
        /// </summary>
        public IEnumerator<Range<TRange>> GetEnumerator()
        {
            return new RangeViewEnumerator(this.InnerList.GetEnumerator());
        }

        #endregion
        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new RangeViewEnumerator(this.InnerList.GetEnumerator());
        }
        #endregion

        /// <summary>
        /// Wraps the LinkedList&lt;T&gt;.Enumerator struct, held by value in a field; every member
        /// forwards to it.
        /// </summary>
        private class RangeViewEnumerator
           : System.Collections.Generic.IEnumerator<Range<TRange>>
        {
            #region Constructors
            public RangeViewEnumerator(System.Collections.Generic.LinkedList<Range<TRange>>.Enumerator innerEnumerator)
            {
                InnerEnumerator = innerEnumerator;
            }
            #endregion
            #region Private
            private System.Collections.Generic.LinkedList<Range<TRange>>.Enumerator InnerEnumerator;
            #endregion

            #region IEnumerator<Range<TRange>> Members
            public Range<TRange> Current
            {
                get { return this.InnerEnumerator.Current; }
            }
            #endregion
            #region IDisposable Members
            public void Dispose()
            {
                this.InnerEnumerator.Dispose();
            }
            #endregion
            #region IEnumerator Members
            object System.Collections.IEnumerator.Current
            {
                get { return this.InnerEnumerator.Current; }
            }

            public bool MoveNext()
            {
                return this.InnerEnumerator.MoveNext();
            }

            public void Reset()
            {
                // The struct's Reset is reachable only through IEnumerator, so the struct is
                // boxed, reset, and unboxed back into the field. Without the copy back, only the
                // boxed copy would be reset.
                System.Collections.IEnumerator inner = this.InnerEnumerator;
                inner.Reset();
                this.InnerEnumerator = (System.Collections.Generic.LinkedList<Range<TRange>>.Enumerator)inner;
            }
            #endregion

        }
    }
}
