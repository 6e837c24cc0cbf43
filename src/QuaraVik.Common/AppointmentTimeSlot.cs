/*
 * Plain start, end and duration holder; nothing keeps Duration equal to End minus Start.
 */
using System;

namespace QuaraVik.Common
{
    public class AppointmentTimeSlot
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
