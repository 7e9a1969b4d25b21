/*
 * An instructor record with contact fields, gender, country code, and lists of subcategories and
 * languages. It does not override IsNull, so it inherits false from BaseJson.
 */
using System.Collections.Generic;

namespace Jalvezo.Ch.StandardApp
{
    public class JInstructor : BaseJson
    {
        //---MEMBER---------------------------------------------------------------
        public int Id { get; set; }
        public string Name { get; set; }
		public string Firstname { get; set; }
		public string Phone { get; set; }
		public string Email { get; set; }
        public string Gender { get; set; }
        public string CountryCode { get; set; }
        public List<string> SubCategories { get; set; }
        public List<string> Languages { get; set; }

    }
}
