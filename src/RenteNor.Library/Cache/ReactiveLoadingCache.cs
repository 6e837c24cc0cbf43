namespace RenteNor.Library.Cache
{
	using IO		= System.IO;
	using System;
	using System.Timers;
	using System.Collections.Generic;
	using RenteNor.Library.IO;

	/// <summary>
	/// Caches items loaded on demand by TryLoadItem. Concurrent misses for one key are collapsed
	/// through the multiplexer, so only one caller loads while the others wait. A timer
	/// periodically drops expired entries.
	/// </summary>
	public abstract class ReactiveLoadingCache<TKEY, TVALUE> : IDisposable
	{
		private object											_lockTarget				= new object();
		private RequestMultiplexer<TKEY, ReactiveLoadingCacheItem<TVALUE>>	_multiplexer	= new RequestMultiplexer<TKEY, ReactiveLoadingCacheItem<TVALUE>>();
		private Timer											_flushTimer				= null;
		/// <summary>
		/// Copy-on-write: readers take this reference without locking, so a dictionary must never
		/// be changed once it is assigned here. Writers build a new one under _lockTarget and swap
		/// the reference.
		/// </summary>
		private Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>	_current				= new Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>();
		private TimeSpan										_requestTimeout;

		public ReactiveLoadingCache()
			: this(TimeSpan.FromMinutes(1), TimeSpan.FromSeconds(15))
		{
		}

		public ReactiveLoadingCache(TimeSpan flushInterval, TimeSpan requestTimeout)
		{
			// Check arguments
			if (flushInterval <= TimeSpan.Zero)
				throw new ArgumentOutOfRangeException("flushInterval", "The flush interval period must be greater than TimeSpan.Zero.");

			// Zero means wait forever for another caller's load; a negative value is rejected.
			if (requestTimeout < TimeSpan.Zero)
				throw new ArgumentOutOfRangeException("requestTimeout", "The request timeout period must be greater than or equal to TimeSpan.Zero.");
			else if (requestTimeout == TimeSpan.Zero)
				_requestTimeout = System.Threading.Timeout.InfiniteTimeSpan;
			else
				_requestTimeout = requestTimeout;

			// The interval is in milliseconds, e.g. the default one minute gives 60000. AutoReset
			// keeps the timer firing every interval until Dispose stops it.
			_flushTimer	= new Timer(flushInterval.TotalMilliseconds);
			_flushTimer.AutoReset	= true;
			_flushTimer.Elapsed	+= new ElapsedEventHandler(_flushTimer_Elapsed);
			_flushTimer.Enabled	= true;
		}


		/// <summary>
		/// Return false when nothing could be loaded; waiting callers then receive an invalid item
		/// rather than an exception. An exception thrown here reaches every waiter as
		/// CacheLoadException.
		/// </summary>
		protected abstract bool TryLoadItem(TKEY key, out ReactiveLoadingCacheItem<TVALUE> item);


		public void Clear()
		{
			// Prevent concurrent attempts to (re)test the cache for a value
			lock (_lockTarget)
			{
				// Check to see whether the dictionary is already empty
				if (_current.Count > 0)
				{
					// Swap the old dictionary for a new empty dictionary
					_current = new Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>();
				}
			}
		}

		/// <summary>
		/// Attempts to locate, load and return an item based on a specified key.
		/// </summary>
		/// <param name="key">Item Key</param>
		/// <param name="value">Returned Value</param>
		/// <returns>True if the item is successfully located and loaded, false otherwise. If false then the item could not be loaded or was invalid.</returns>
		public bool TryGetValue(TKEY key, out TVALUE value)
		{
			// Get a working reference to the dictionary, given that it may change at any time.
			Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>	dictionary	= _current;
			ReactiveLoadingCacheItem<TVALUE>					item;
			Boolean											result		= false;

			// Stage 1) Attempt to retrieve an existing item
			if (dictionary.TryGetValue(key, out item))
			{
				// Update the lastRequested property - is used for sliding expiration
				item.LastRequested	= DateTime.Now;
				// A cached item that is no longer valid still hands out its Value, but the method
				// returns false.
				value				= item.Value;
				result				= item.IsValid;
			}
			else
			{
				RequestMultiplexerToken<TKEY, ReactiveLoadingCacheItem<TVALUE>>	token	= null;

				// Initialise var so the compiler is satisfied
				value = default(TVALUE);

				try
				{
					// Obtain a request token
					token = _multiplexer.ObtainToken(key);

					// Each token returns a boolean indicating if they are the first token for this item
					if (token.IsRoot)
					{
						try
						{
							// 1) This is the first from so we must load the item
							if (TryLoadItem(key, out item))
							{
								// Provide the resulting item to all tokens of this request
								token.SetResult(item);

								// 2) Add the new item to our working dictionary
								AddItem(key, item);

								// Check to see if the item is still valid
								if (item.IsValid)
								{
									result = true;
									value = item.Value;
								}
							}
							else
								token.SetResult(new ReactiveLoadingCacheItem<TVALUE>() { IsValid = false });
						}
						catch(Exception ex)
						{
							// Pass the exception back to all caller's who are waiting on this item
							token.SetResult(ex);
							// The exception is stored before rethrowing, so waiters are released
							// at once instead of blocking until their timeout.
							throw new CacheLoadException(ex);
						}
					}
					else
					{
						try
						{
							// 1) This is NOT the first request for this item
							token.Wait(_requestTimeout, true);
						}
						catch (MultiplexRequestTimeoutException ex)
						{
							throw new CacheRequestTimeoutException(ex);
						}
						catch (Exception ex)
						{
							throw new CacheLoadException(ex);
						}

						// Check for exception
						if (token.HasException)
							throw new CacheLoadException(token.Exception);

						if (token.Result.IsValid)
						{
							result = true;
							value = token.Result.Value;
						}
					}
				}
				finally
				{
					// token is null if ObtainToken threw. Closing every token lets the last one
					// release the shared wait handle.
					if (token != null)
						token.Close();
				}
			}
			return result;
		}

		#region Dispose Implementation

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void OnDispose(bool disposing)
		{
		}

		~ReactiveLoadingCache()
		{
			Dispose(false);
		}

		/// <summary>
		/// Runs at most once, because _flushTimer is nulled. The finalizer path leaves the timer
		/// alone, since it may already be finalized, but still calls OnDispose.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (_flushTimer != null)
			{
				if (disposing)
				{
					_flushTimer.Stop();
					_flushTimer.Dispose();
				}
			
				_flushTimer	= null;

				OnDispose(disposing);
			}	
		}

		#endregion

		#region Utility Methods

		private void AddItem(TKEY key, ReactiveLoadingCacheItem<TVALUE> item)
		{
			// Swap dictionary for a new updated version
			Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>> newDictionary;

			// Copying under the lock means concurrent adds are not lost, and a Clear or Flush is
			// not overwritten by a stale copy. Count + 1 allows for a new key; an existing key is
			// overwritten by the indexer.
			lock (_lockTarget)
			{
				// Create a new dictionary, pre-sized with the extra slot required
				newDictionary = new Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>(_current.Count + 1);

				// Duplicate old values
				foreach (TKEY itemKey in _current.Keys)
				{
					newDictionary.Add(itemKey, _current[itemKey]);
				}

				// Add new value
				newDictionary[key] = item;

				// Update reference
				_current = newDictionary;
			}
		}
	

		#endregion

		#region Event Handlers

		/// <summary>
		/// Elapsed runs on a thread-pool thread; the lock keeps this swap from racing AddItem and
		/// Clear.
		/// </summary>
		private void _flushTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Prevent concurrent attempts to (re)test the cache for a value
			lock (_lockTarget)
			{
				// Swap the old dictionary for a flushed copy
				_current = Flush();
			}
		}

		#endregion

		/// <summary>
		/// Must be called with _lockTarget held. An item is kept only while its absolute expiry is
		/// in the future and the time since it was last requested is below its sliding window. E.g.
		/// with a 5-minute window, an item last requested at 10:00 is dropped by a flush at 10:06.
		/// </summary>
		private Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>> Flush()
		{
			// Get analysis time
			DateTime nowTime	= DateTime.Now;
			
			// Create a dictionary to represent the current cache content, setting the initial capacity to match that of the the current / previous dictionary
			Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>	newDictionary	= new Dictionary<TKEY, ReactiveLoadingCacheItem<TVALUE>>(_current.Count);

			ReactiveLoadingCacheItem<TVALUE>	item;

			// Loop through all
			foreach (TKEY itemKey in _current.Keys)
			{
				item	= _current[itemKey];

				// Check for Absolute and Sliding Expiration
				if (item.AbsoluteExpiration > nowTime
					&& nowTime - item.LastRequested < item.SlidingExpiration)
				{
					newDictionary.Add(itemKey, item);
				}
			}
			return newDictionary;
		
		}
	}
}
