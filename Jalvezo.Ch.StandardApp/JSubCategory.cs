namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Sous-catégorie du Booking
    /// </summary>
    public class JSubCategory : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Id { get; set; }
        public string Name { get; set; }

        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            return (Id == null && Name == null);
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
