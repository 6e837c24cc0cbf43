/*
 * Keeps one reference-counted Hashtable per thread. Both fields are [ThreadStatic], so every
 * DefaultContextSource on a thread shares that thread's dictionary and count, and other threads
 * see their own. Callers pair each EnsureContext with a ReleaseContext, and ContextDictionary is
 * null before the first EnsureContext and after the last release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuaraVik.Common.Cache;

namespace QuaraVik.Common.Config
{
    public class DefaultContextSource
        : IContextSource
    {
        #region Private Constructors
        private DefaultContextSource()
        {
        }
        #endregion
        #region Private Fields
        [ThreadStatic]
        private static IDictionary _fallbackContext = null;
        [ThreadStatic]
        private static int _referenceCount = 0;
        #endregion

        #region Public Static Methods
        public static DefaultContextSource Create()
        {
            return new DefaultContextSource();
        }
        #endregion

        #region IContextSource Members
        public IDictionary ContextDictionary
        {
            get { return _fallbackContext; }
        }

        public void EnsureContext()
        {
            if (_fallbackContext == null)
            {
                _fallbackContext = new Hashtable(5);
            }
            _referenceCount++;
        }

        public void ReleaseContext()
        {
            // Extra releases can drive the count to zero or below; resetting it to 0 makes the
            // next EnsureContext start again at 1 instead of carrying a negative balance.
            if (--_referenceCount <= 0)
            {
                _fallbackContext = null;
                _referenceCount = 0;
            }
        }
        #endregion
    }
}
