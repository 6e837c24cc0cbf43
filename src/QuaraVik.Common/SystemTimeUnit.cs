using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a prepaid block of system time, in whole hours.
    /// </summary>
    [Serializable]
    public struct SystemTimeUnit
    {
        int _hours;

        public SystemTimeUnit(int hours)
        {
            _hours = hours;
        }

        public bool IsNull
        {
            get { return _hours == 0; }
        }

        public int Hours
        {
            get { return _hours; }
        }
    }
}
