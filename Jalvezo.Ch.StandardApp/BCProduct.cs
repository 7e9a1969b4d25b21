/*
 * A bookable product with its lesson type, texts, activity details and list of categories,
 * serialized through BaseJson. IsNull combines the base check with a null test on every property.
 */
using System.Collections.Generic;
namespace Jalvezo.Ch.StandardApp
{
    /// <summary>
    /// Produit de Booking
    /// </summary>
    public class BCProduct : BaseJson
    {
        //---MEMBER---------------------------------------------------------------
        public const string TYPE_PRIVATE = "P";
        public const string TYPE_GROUP_LESSON = "G";

        //** Propriétés et Attributs **//

        public string Id { get; set; }
        /// <summary>
        /// Holds a lesson type such as TYPE_PRIVATE or TYPE_GROUP_LESSON, but nothing here
        /// restricts it to those two codes.
        /// </summary>
        public string TypeLesson { get; set; }
        public string Description { get; set; }
        public string Memo { get; set; }
        public string ActivityId { get; set; }
        public string ActivityDescription { get; set; }
        public string ActivityMemo { get; set; }
        /// <summary>
        /// For IsNull, Categories counts as unset only when it is null; an empty list is a set
        /// value.
        /// </summary>
        public List<BCCategory> Categories { get; set; }
        //---STATIC---------------------------------------------------------------

        //---PUBLIC STATIC METHODS-----------------------------------------------
        public override bool IsNull()
        {
            return (base.IsNull() && (Id == null) && (TypeLesson == null) && (Description == null) && (Memo == null) && (ActivityId == null) && (ActivityDescription == null) && (ActivityMemo == null) && Categories == null);
        }
        //---PUBLIC METHODS-------------------------------------------------------


    }
}
