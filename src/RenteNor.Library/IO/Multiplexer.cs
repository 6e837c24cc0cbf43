/*
 * Merges concurrent requests for the same key so the work runs once. The first ObtainToken for a
 * key gets a root token, which is stored in a shared dictionary. Later callers for that key get
 * child tokens that share the root's context: result, exception, wait event and reference count.
 * The root's holder does the work and calls SetResult, which stores the outcome, drops the key
 * from the dictionary and signals the event to release the waiters. The event is closed when the
 * last token sharing it is closed.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace RenteNor.Library.IO
{
	/// <summary>
	/// Thrown by the timed Wait when the wait ends with no result set.
	/// </summary>
	public class MultiplexRequestTimeoutException : Exception
	{
		public MultiplexRequestTimeoutException()
		{ }

		public MultiplexRequestTimeoutException(string message)
			: base(message)
		{ }

		public MultiplexRequestTimeoutException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}

	public class RequestMultiplexerToken<TKey, TResult> : IDisposable
	{
		protected internal RequestMultiplexerToken(TKey key, Dictionary<TKey, RequestMultiplexer<TKey, TResult>.Token> cache)
		{
			_isRoot = true;
			_key = key;
			_context = new TokenContext();
			_context.Cache = cache;
			_context.WaitHandle = new ManualResetEvent(false);
		}

		protected internal RequestMultiplexerToken(TKey requestKeyInstance, RequestMultiplexerToken<TKey, TResult> root)
		{
			_key = requestKeyInstance;
			_context = root._context;
			// Each child adds one reference to the root's starting 1, so three callers on one key
			// leave the count at 3 until they close.
			Interlocked.Increment(ref _context.ReferenceCount);
		}

		/// <summary>
		/// Lets a token that was never closed still give back its reference.
		/// </summary>
		~RequestMultiplexerToken()
		{
			Close();
		}

		#region TokenContext class
		private class TokenContext
		{
			internal Dictionary<TKey, RequestMultiplexer<TKey, TResult>.Token> Cache;
			internal int ReferenceCount = 1;
			internal bool IsResultSet = false;
			internal ManualResetEvent WaitHandle = null;
			internal TResult Result = default(TResult);
			internal Exception Exception = null;
		}
		#endregion

		#region Properties
		public bool IsRoot
		{
			get { return _isRoot; }
		}

		public bool IsResultSet
		{
			get { return _context.IsResultSet; }
		}

		public bool HasException
		{
			get { return _context.Exception != null; }
		}

		public Exception Exception
		{
			get { return _context.Exception; }
		}

		public TResult Result
		{
			get
			{
				if (!_context.IsResultSet)
					throw new InvalidOperationException(string.Format("The {0} result has not been set.", this.GetType().FullName));

				if (this.HasException)
					throw _context.Exception;

				return _context.Result;
			}
			set
			{
				if (!_isRoot)
					throw new InvalidOperationException(string.Format("Only the root {0} can be modified.", this.GetType().FullName));

				SetResult(value);
			}
		}
		#endregion

		public void Wait()
		{
			_context.WaitHandle.WaitOne();
		}

		/// <summary>
		/// The return value of WaitOne is not used. The outcome rests on IsResultSet, so a result
		/// that is set just after the timeout still counts.
		/// </summary>
		public void Wait(TimeSpan timeout, bool exitContext)
		{
			_context.WaitHandle.WaitOne(timeout, exitContext);

			if( !_context.IsResultSet )
				throw new MultiplexRequestTimeoutException("The multiplexed request timed-out waiting for the operation to complete.");
		}

		public void SetResult(TResult result)
		{
			if (!_isRoot)
				throw new InvalidOperationException(string.Format("Only the root {0} can be modified.", this.GetType().FullName));

			if (_context.IsResultSet)
				throw new InvalidOperationException(string.Format("The {0} result has already been set.", this.GetType().FullName));

			// Locking the dictionary orders this against ObtainToken. A caller either finds the
			// root before the removal and is released by the event, or arrives after it and
			// becomes a new root with a fresh context.
			lock (_context.Cache)
			{
				_context.Result = result;
				_context.IsResultSet = true;
				_context.Cache.Remove(_key);
				_context.WaitHandle.Set();
			}
		}

		public void SetResult(Exception exception)
		{
			if (!_isRoot)
				throw new InvalidOperationException(string.Format("Only the root {0} can be modified.", this.GetType().FullName));

			if (_context.IsResultSet)
				throw new InvalidOperationException(string.Format("The {0} result has already been set.", this.GetType().FullName));

			lock (_context.Cache)
			{
				_context.Exception = exception;
				_context.IsResultSet = true;
				_context.Cache.Remove(_key);
				_context.WaitHandle.Set();
			}
		}

		public void Close()
		{
			if (!_isDisposed)
			{
				_isDisposed = true;

				// Interlocked keeps the count right when tokens close on different threads;
				// _isDisposed stops one token from releasing twice.
				if (Interlocked.Decrement(ref _context.ReferenceCount) <= 0)
				{
					_context.WaitHandle.Close();
				}
			}
		}

		#region IDisposable Members
		void IDisposable.Dispose()
		{
			Close();
		}
		#endregion

		TokenContext _context;
		TKey _key;
		bool _isDisposed = false;
		bool _isRoot = false;
	}

	public class RequestMultiplexer<TKey, TResult>
	{
		public sealed class Token : RequestMultiplexerToken<TKey, TResult>
		{
			internal Token(TKey key, Dictionary<TKey, RequestMultiplexer<TKey, TResult>.Token> cache)
				: base(key, cache)
			{ }

			internal Token(TKey requestKeyInstance, RequestMultiplexer<TKey, TResult>.Token root)
				: base(requestKeyInstance, root)
			{ }
		}

		public Token ObtainToken(TKey key, TimeSpan timeout, bool exitContext)
		{
			Token token = ObtainToken(key, false);
			try
			{
				// Only children wait; the root must produce the result itself and would otherwise
				// block on its own event. On timeout the token is closed before rethrowing, so its
				// reference is released.
				if (!token.IsRoot) token.Wait(timeout, exitContext);
			}
			catch (MultiplexRequestTimeoutException)
			{
				token.Close();
				throw;
			}
			return token;
		}

		public Token ObtainToken(TKey key, bool block)
		{
			Token token = this.ObtainToken(key);
			
			if (block && !token.IsRoot)
				token.Wait();
			
			return token;
		}

		public Token ObtainToken(TKey key )
		{
			Token token = null;

			// Example: key "A" is requested three times before a result. The first call becomes
			// root and is cached, and the next two get children built from it. After SetResult(42)
			// removes "A", a fourth call starts over as a new root.
			lock (_cache)
			{
				if (_cache.TryGetValue(key, out token))
					token = new Token(key, token);
				else
				{
					token = new Token(key, _cache);
					_cache.Add(key, token);
				}
			}

			return token;
		}

		/// <summary>
		/// Holds only root tokens, and is also the lock object used by SetResult.
		/// </summary>
		Dictionary<TKey, Token> _cache = new Dictionary<TKey, Token>();
	}
}
