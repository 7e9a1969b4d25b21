using System;

namespace Jalvezo.Ch.AppBase
{
    //-<summary>
    //- Base interface for all business objects
    //-</summary>
    /// <summary>
    /// Base interface for all business objects
    /// </summary>
    public interface IBusinessObject
    {
        //-<summary>
        //- Get the internal identity
        //-</summary>
        /// <summary>
        /// Get the internal identity
        /// </summary>
        Int32 Id {get;set;}
    }
}
