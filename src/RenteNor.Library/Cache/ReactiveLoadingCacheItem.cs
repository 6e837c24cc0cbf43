using System;


namespace RenteNor.Library.Cache
{
	public class ReactiveLoadingCacheItem<TValue>
	{
		public static readonly DateTime NoAbsoluteExpiration = DateTime.MaxValue;
		/// <summary>
		/// MaxValue marks the absence of a limit for either expiration.
		/// </summary>
		public static readonly TimeSpan NoSlidingExpiration = TimeSpan.MaxValue;

		/// <summary>
		/// A new item is valid, has no absolute expiry, slides after five minutes, and counts as
		/// requested at creation.
		/// </summary>
		public ReactiveLoadingCacheItem()
		{
			IsValid = true;
			AbsoluteExpiration = NoAbsoluteExpiration;
			SlidingExpiration = TimeSpan.FromMinutes(5);
			LastRequested = DateTime.Now;
		}

		/// <summary>
		/// Gets or sets whether this cache item is valid
		/// </summary>
		public bool IsValid
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the absolute expiration time of this cache item
		/// </summary>
		public DateTime AbsoluteExpiration
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the sliding expiration of this cache item
		/// </summary>
		public TimeSpan SlidingExpiration
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Value of this cache item
		/// </summary>
		public TValue Value
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the time this cache item was last requested
		/// </summary>
		internal DateTime LastRequested
		{
			get;
			set;
		}
	}
}
