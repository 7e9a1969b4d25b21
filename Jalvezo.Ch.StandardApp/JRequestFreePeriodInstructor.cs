using System;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    ///  Request de BookingCenter pour savoir les périodes de libere de l'instructeur
    /// </summary>
    public class JRequestFreePeriodInstructor : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//

        public string Token { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int InstructorId { get; set; }


        public override bool IsNull()
        {
            // All four fields must be unset; zero InstructorId counts as unset.
            return Token == null && BaseJson.IsNull(From) && BaseJson.IsNull(To) && InstructorId == 0;
        }


        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
