/*
 * A booking result with its identifier and decimal price. IsNull is true only when the identifier
 * is 0 and the price is zero.
 */
using Newtonsoft.Json;
namespace Jalvezo.Ch.StandardApp
{
    public class JBooking : BaseJson
    {
        //---MEMBER---------------------------------------------------------------
        public int BookingId { get; set; }
        public decimal Price { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            return BookingId == 0 && Price == 0.0M;
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
