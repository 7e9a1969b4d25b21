/*
 * One booked lesson: its time span, category and subcategory, number of persons, meeting point and
 * instructor identifiers, and participant list.
 */
using System;
using System.Collections.Generic;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Cours de Booking
    /// </summary>
    public class JLesson : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public int NbPerson { get; set; }
        public int MeetingPointId { get; set; }
        public int InstructorId { get; set; }
        public List<JParticipant> Participants { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Dates count as unset when they equal the BaseJson sentinel, the DateTime default.
            // All eight properties must be unset or zero for the lesson to be empty.
            return (BaseJson.IsNull(From) && BaseJson.IsNull(To) && Category == null && SubCategory == null && NbPerson == 0 && MeetingPointId == 0 && InstructorId == 0 && Participants == null);
        }
        //---PUBLIC METHODS-------------------------------------------------------

    }
}
