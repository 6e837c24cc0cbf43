/*
 * A list of AppointmentTimeSlot items that adds nothing to List behavior.
 */
using System.Collections.Generic;

namespace QuaraVik.Common
{
    public class AppointmentTimeSlots : List<AppointmentTimeSlot>
    {
    }
}
