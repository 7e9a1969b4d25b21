using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace Jalvezo.Ch.AppBase
{
	/// <summary>
	/// Description résumée de BusinessObjectCollection.
	/// </summary>
	[DataContract]
	public class BusinessObjectList : List<BusinessXmlObject>
	{
		public BusinessObjectList() : base() {}

		public BusinessObjectList(BusinessObjectList list) : base(list) {}

		public BusinessObjectList(List<BusinessXmlObject> list) : base(list) {}

        public BusinessObjectList(BusinessXmlObject[] array) : base(array) { }

        /// <summary>
        /// Every element must be a BusinessXmlObject. The first other element throws
        /// InvalidCastException, and the elements before it stay added.
        /// </summary>
        public BusinessObjectList(ICollection list)
        {
            AddRange(list);
        }

        /// <summary>
        /// Virtual so that the base constructor taking an ICollection runs the derived override,
        /// which also fills the Id index.
        /// </summary>
        virtual public void AddRange(ICollection list)
        {
            foreach (object o in list)
                if (! (o is BusinessXmlObject))
                    throw new System.InvalidCastException("Is not a BusinessXmlObject");
                else
                    Add((BusinessXmlObject) o);
        }
    }

	/// <summary>
	/// Description résumée de BusinessObjectListID.
	/// </summary>
	public class BusinessObjectListDictionary : BusinessObjectList
    {
        /// <summary>
        /// Invariant: every element of the list is in this dictionary under its Id, so Ids must be
        /// unique. Members hidden with "new" are not virtual, so calls made through a
        /// List&lt;BusinessXmlObject&gt; or BusinessObjectList reference skip this dictionary.
        /// </summary>
        private Dictionary<int, BusinessXmlObject> dictionary = new Dictionary<int, BusinessXmlObject>();

        public BusinessObjectListDictionary() 
        {        
        }

        // constructeur génériques

        public BusinessObjectListDictionary(BusinessObjectList list) 
        {
            AddRange(list);
        }

        public BusinessObjectListDictionary(List<BusinessXmlObject> list) 
        {
		    AddRange(list);
	    }

        public BusinessObjectListDictionary(BusinessXmlObject[] array) 
        {
            AddRange(array);
	    }

        /// <summary>
        /// Field initialisers run before the base constructor, so dictionary already exists when
        /// the overridden AddRange runs from there.
        /// </summary>
        public BusinessObjectListDictionary(ICollection list) : base(list) { }

        public override void AddRange(ICollection list)
        {
            foreach (object o in list)
                if (!(o is BusinessXmlObject))
                    throw new System.InvalidCastException("Is not a BusinessXmlObject");
                else
                    Add((BusinessXmlObject)o);
        }

        /// <summary>
        /// These overloads route every element through Add so the dictionary stays in sync.
        /// List&lt;T&gt;.AddRange would skip it.
        /// </summary>
        public void AddRange(BusinessObjectList list)
        {
            foreach (BusinessXmlObject bo in list)
                Add(bo);
        }

        public void AddRange(List<BusinessXmlObject> list)
        {
            foreach (BusinessXmlObject bo in list)
                Add(bo);
        }

        public void AddRange(BusinessXmlObject[] array) 
        {
            foreach (BusinessXmlObject bo in array)
                Add(bo);
        }

        #region List<> wrapper

        /// <summary>
        /// Get or set one;
        /// We need to reimplemente this method for security matter, but it is dangerous 
        /// to use this method, instead use Get(id) like this :
        /// this[IndexOf(id)] = newValue;
        /// </summary> 
        public new BusinessXmlObject this[int index] 
        {
            get { return base[index]; }
            set 
            {
				if(value.Id == base[index].Id)
					dictionary[value.Id] = value;
				else
				{
					// An Id held by another element throws before anything changes.
					dictionary.Add(value.Id, value);
                    dictionary.Remove(base[index].Id);
				}
			    base[index] = value;   
            }
        }
		
        /// <summary>
        /// Add one and check is presence for ID.
        /// </summary>
        public new void Add(BusinessXmlObject item) 
        {
            // The dictionary is updated first, so a duplicate Id throws ArgumentException before
            // the list changes.
            dictionary.Add(item.Id, item);
            base.Add(item);
        }

        public void AddOrReplace(BusinessXmlObject item)
        {
            if (dictionary.ContainsKey(item.Id))
            {
                dictionary[item.Id] = item;
                this[base.IndexOf(item)] = item;
            }
            else
            {
                dictionary.Add(item.Id, item);
                base.Add(item);
            }
        }

        /// <summary>
        /// Adds one to a specified index.
        /// </summary>    
        public new void Insert(int index, BusinessXmlObject item) 
        {
            // The dictionary is updated first, so a duplicate Id throws before anything is
            // inserted into the list.
            dictionary.Add(item.Id, item);
            base.Insert(index, item);
        }

        /// <summary>
        /// Adds one to a specified index.
        /// </summary>    
        public new void InsertRange(int index, IEnumerable<BusinessXmlObject> collection) 
        {
            // The Ids go into a copy, so a duplicate Id throws before anything changes.
            var withInserted = new Dictionary<int, BusinessXmlObject>(dictionary);
            foreach (BusinessXmlObject bo in collection)
                withInserted.Add(bo.Id, bo);
            base.InsertRange(index, collection);
            dictionary = withInserted;
        }

        /// <summary>
        /// Checks existence.
        /// </summary>    
        public new bool Contains(BusinessXmlObject item) 
        {
			// Membership is decided by Id, not by reference: another object with the same Id
			// counts as contained.
			return dictionary.ContainsKey(item.Id); 
        }

		/// <summary>
		/// Checks existence.
		/// </summary>    
		public bool Exists(int id) 
		{
			return dictionary.ContainsKey(id); 
		}

        /// <summary>
        /// Get BusinessObject with ID.
        /// </summary>    
        public BusinessXmlObject Get(int id) 
        {
            // Throws KeyNotFoundException for an unknown id. GetOrNull and GetOrThrow avoid that.
            return dictionary[id];
        }
        /// <summary>
        /// Get BusinessObject with ID.
        /// </summary>    
        public BusinessXmlObject GetOrNull(int id) 
        {
            if (! dictionary.ContainsKey(id))
				return null;
			return dictionary[id]; 
        }
        /// <summary>
        /// Get BusinessObject with ID.
        /// </summary>    
         public BusinessXmlObject GetOrThrow(int id, string objectType) 
         {
			if (! dictionary.ContainsKey(id))
				throw new NotFoundException(Tool.Text("CannotFindObj", Tool.CurrentLanguage, id, objectType));
			return dictionary[id]; 
         }

         public BusinessXmlObject GetOrThrow(int id, string objectType, string lang)
         {
             if (!dictionary.ContainsKey(id))
                 throw new NotFoundException(Tool.Text("CannotFindObj", lang, id, objectType));
             return dictionary[id];
         }

         /// <summary>
        /// Empty.
        /// </summary>
        public new void Clear() 
        {
            dictionary.Clear();
            base.Clear();
        }

        /// <summary>
        /// Remove an item.
        /// </summary>
        public new bool Remove(BusinessXmlObject item) 
        {
            if (! Contains(item))
                return false;
            dictionary.Remove(item.Id);
            return base.Remove(item);
        }

        /// <summary>
        /// Remove an item at an index.
        /// </summary>
        public new void RemoveAt(int index) 
        {
            // Goes through Remove so the dictionary entry is dropped too.
            Remove(this[index]);
        }

        /// <summary>
        /// Remove a range.
        /// </summary>
        public new void RemoveRange(int index, int count) 
        {
            // count is clipped at the end of the list. A negative count, or an index at or past
            // Count, removes nothing.
            while (count-- > 0 && index < Count)
                RemoveAt(index);
        }
        #endregion

        /// <summary>
        /// index of.
        /// </summary>
        public int IndexOf(int id) 
        {
			return IndexOf (id, -1); 
        }

        /// <summary>
        /// index of.
        /// </summary>
        public int IndexOf(int id, int valueIfNotFound) 
        {
			// The dictionary check lets an absent id return without scanning the list.
			if (! Exists(id))
				return valueIfNotFound;
            for(int i=0; i<Count; i++)
                if (this[i].Id == id)
                    return i;
			// Reached only if the dictionary and the list disagree.
			throw new Exception("Not possible in IndexOf()");
        }

		/// <summary>
        /// Removes all - non supporté.
        /// </summary>
        public new int RemoveAll(Predicate<BusinessXmlObject> match) 
		{ 
            // Throws so that removal by predicate cannot bypass the dictionary.
            throw new NotImplementedException("RemoveAll"); 
		}

        /// <summary>
        /// Array of IDs.
        /// </summary>
        public int[] ToArrayIds() 
        {
			int[] arr = new int[this.Count];
			// The Ids come in dictionary key order, which need not match list order.
			dictionary.Keys.CopyTo(arr, 0);
			return arr;
        }
	}
}
