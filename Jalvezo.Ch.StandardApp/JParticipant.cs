/*
 * A lesson participant with name, first name, age as text, birth date and language.
 */
using Newtonsoft.Json;
using System;
namespace Jalvezo.Ch.StandardApp
{
    public class JParticipant : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Name { get; set; }
        public string Firstname { get; set; }
        public string Age { get; set; }
        public DateTime Birthdate { get; set; }
        public string Language  {get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Age and Birthdate are tested separately, so a participant with only a birth date set
            // is not null, because that date differs from the DateTime default.
            return (Name == null && Firstname == null && Age == null && BaseJson.IsNull(Birthdate) && Language == null);
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
