namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Request de base de Booking
    /// </summary>
    public class BCRequestBasic : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Token { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            // Only the token decides emptiness; derived requests add their own fields to this
            // test.
            return (Token == null);
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
