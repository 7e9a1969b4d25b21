/*
 * A booking category with identifier, name and subcategories, serialized through BaseJson. IsNull
 * does not consult the base and is true only when all three properties are null, so an empty
 * subcategory list counts as set.
 */
using System.Collections.Generic;

namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Catégorie du Booking
    /// </summary>
    public class JCategory : BaseJson
    {
        //---MEMBER---------------------------------------------------------------

        //** Propriétés et Attributs **//
        public string Id { get; set; }
        public string Name { get; set; }
        public List<JSubCategory> SubCategories { get; set; }
        
        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            return (Id == null && Name == null && SubCategories == null);
        }


        //---PUBLIC METHODS-------------------------------------------------------

    }
}
