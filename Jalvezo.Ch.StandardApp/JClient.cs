/*
 * Contact details of a booking client, held as eleven string properties and serialized through
 * BaseJson.
 */
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Objet client de Booking
    /// </summary>
    public class JClient : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Name { get; set; }
        public string Firstname { get; set; }
        public string Address { get; set; }
        public string AddressLocal { get; set; }
        public string Zip { get; set; }
        public string Town { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Mobil { get; set; }
        public string Gender { get; set; }
        public string Language { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // The client is empty only when all eleven properties are null. An empty string counts
            // as a value, so a client whose Zip is an empty string is not null.
            return (Name == null && Firstname == null && Address == null && AddressLocal == null && Zip == null
                    && Town == null && Email == null && Phone == null && Mobil == null && Gender == null && Language == null);
        }

        //---PUBLIC METHODS-------------------------------------------------------

    }
}
