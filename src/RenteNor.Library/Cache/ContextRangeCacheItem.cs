using System;
using RenteNor.Library.Cache;

namespace RenteNor.Library.Cache
{
	/// <summary>
	/// Represents an immutable range governed cache item.
	/// </summary>
	/// <typeparam name="TRange">The type of the range.</typeparam>
	/// <typeparam name="TValue">The type of the value.</typeparam>
	public class ContextRangeCacheItem<TRange, TValue> where TRange : IComparable<TRange>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ContextRangeCacheItem&lt;TRange, TValue&gt;"/> class.
		/// </summary>
		/// <param name="range">The range.</param>
		/// <param name="value">The value.</param>
		public ContextRangeCacheItem(Range<TRange> range, TValue value)
		{
			// A range is required. The value may be null or default.
			if (range == null) throw new ArgumentNullException("range");

			// Range and Value cannot change after construction. Only IsValid is settable, and it
			// starts as false.
			this.Range = range;
			this.Value = value;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the range.
		/// </summary>
		/// <value>The range.</value>
		public Range<TRange> Range { get; private set; }

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public TValue Value { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is valid.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid { get; set; }

		#endregion
	}
}
