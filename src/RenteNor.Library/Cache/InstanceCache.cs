using System;

namespace RenteNor.Library.Cache {
	/// <summary>
	/// Base class for thread-safe caching a specific object instance, which has a defined
	/// duration.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class InstanceCache<T> : IDisposable {
		/// <summary>
		/// Held as object so that a cleared cache is a plain null.
		/// </summary>
		object _instance;
		readonly object _lockTarget = new object();

		/// <summary>
		/// Initializes an instance of the cache class.
		/// </summary>
		public InstanceCache() {
			// MinValue counts as expired, so the first TryGet always calls TryCreateInstance.
			this.Expires = DateTime.MinValue;
		}

		~InstanceCache() {
			this.Dispose(false);
		}

		/// <summary>
		/// Attempts to retrieve the instance from the current cache,  The
		/// method calls out to the derived class to determine how the instance should be created.
		/// </summary>
		/// <param name="result"></param>
		public bool TryGet(out T result) {
			bool creationSuccess = true;
			result = default(T);

			// Takes a snapshot of the instance and expiry, so the check and the value returned
			// below come from one read.
			object instance = this._instance;
			DateTime expires = this.Expires;

			if (expires <= DateTime.Now || instance == null) {
				// further only one instance of the cache will be regenerated...
				lock (this._lockTarget) {
					// If another thread refreshed the cache while this one waited for the lock,
					// Expires no longer equals the snapshot and that thread's instance is
					// returned.
					if (expires == this.Expires || instance == null) {
						// On failure the cache is emptied and false is returned; result is
						// whatever TryCreateInstance put in it.
						if (this.TryCreateInstance(out result, out expires)) {
							this._instance = result;
							this.Expires = expires;
						} else {
							this._instance = null;
							this.Expires   = DateTime.MinValue;
							creationSuccess = false;
						}
					} else {
						result = (T)this._instance;
					}
				}
			} else {
				result = (T)instance;
			}

			// A cache hit, with no creation attempt, returns true.
			return creationSuccess;
		}

		/// <summary>
		/// Clears the cache, establishing the next retrieval call will require an initial object instance retrieval.
		/// </summary>
		public void Clear() {
			// Setting MinValue makes the next TryGet call TryCreateInstance.
			this.Expires  = DateTime.MinValue;
			this._instance = null;
		}

		/// <summary>
		/// Creates the instance to be cached by this class.
		/// </summary>
		/// <param name="expires">DateTime value indicating the minimum duration of the instance before it should be recreated.</param>
		/// <param name="result"></param>
		protected abstract bool TryCreateInstance(out T result, out DateTime expires);

		/// <summary>
		/// Gets the minimum dateTime value required for recalculation. If <see cref="Expires" /> is earlier than DateTime.Now, or
		/// the instance is null, the <see cref="TryGet" /> method will allow the derived class to recalculate
		/// through <see cref="TryCreateInstance" />.
		/// </summary>
		protected DateTime Expires { get; private set; }
		/// <summary>
		/// Set once, after OnDisposing first runs.
		/// </summary>
		protected bool Disposed { get; private set; }

		/// <summary>
		/// Dispose provides the base entrypoint for calls to the dispose method. The Disposed flag
		/// will always be set prior to returning.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void OnDisposing(bool disposing) {}
	
		/// <summary>
		/// The Disposed check means OnDisposing runs at most once, whether from Dispose or the
		/// finalizer.
		/// </summary>
		private void Dispose(bool disposing) {
			if (!this.Disposed) {
				// Called with false from the finalizer, and with true from IDisposable.Dispose.
				this.OnDisposing(disposing);
				this.Disposed = true;
			}
		}

		/// <summary>
		/// Implemented explicitly, so callers reach it only through an IDisposable reference.
		/// </summary>
		void IDisposable.Dispose() {
			this.Dispose(true);
			// The finalizer is no longer needed once OnDisposing has run.
			GC.SuppressFinalize(this);
		}
	}
}
