namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Tarif du Booking
    /// </summary>
    public class JPrice : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public decimal Price { get; set; }

        //** Indique si l'objet est vide **//
        public override bool IsNull()
        {
            // A zero price is treated as no price, so a free tariff reads as empty.
            return (Price == 0.0M);
        }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------

        //---PUBLIC METHODS-------------------------------------------------------

    }
}
