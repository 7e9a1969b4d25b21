using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Jalvezo.Ch.AppBase
{
    /// <summary>
    /// Représente la base d'un objet métier pour la serialization XML.
    /// </summary>
    public abstract class BaseXmlObject : BusinessXmlObject
    {
        /// <summary>
        /// This single static lock is shared by every table and every subclass, so all file reads
        /// and writes in the process are serialised through it.
        /// </summary>
        static readonly object locker = new object();

        private string _version;              // version du format
        private string _dbName;               // nom de la base

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="version">Version du format.</param>
        /// <param name="aCompatibility">Compatibilite.</param>
        public BaseXmlObject(string version, ICompatibility aCompatibility)
        {
            Version = version;
            Compatibiliy = aCompatibility;
        }

        /// <summary>
        /// Tableau name.
        /// </summary>
        abstract public string TableName { get; }

        /// <summary>
        /// Must be set before any table operation. CreateTableIfNotExist and DropTable throw when
        /// it is null.
        /// </summary>
        protected ICompatibility Compatibiliy { get; private set; }

        /// <summary>
        /// Version du format.
        /// </summary>
        [XmlAttribute("version")]
        public string Version
        {
            get { return _version; }

            set { _version = value; }
        }


        /// <summary>
        /// Base chemin de la table.
        /// </summary>    
        private string DbName
        {
            get
            {
                // The path is computed once and cached, so TableName and PathDB() are only read on
                // first use and later changes to them are ignored.
                if (_dbName == null)
                {
                    _dbName = Path.Combine(Compatibiliy.PathDB(), TableName);
                }
                return _dbName;
            }
        }

        /// <summary>
        /// T selon ID.
        /// </summary>
        /// <typeparam name="T">BaseXmlObject type.</typeparam>
        protected T Get<T>(int id) where T : BaseXmlObject
        {
            // A table that was just created is empty, so the file is not read at all.
            if (CreateTableIfNotExist<T>())
                return null;

            lock (locker)
            {
                List<T> allObjs = (List<T>)Tool.DeserializeFromFile(DbName, typeof(List<T>));

                if (allObjs.Count > 0)
                {
                    // An id of 0 does not match by Id; it returns the first stored object.
                    if (id == 0)
                        return allObjs[0];
                    else
                    {
                        foreach (T entity in allObjs)
                            if (entity.Id == id)
                                return entity;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// All T
        /// </summary>
        protected List<T> GetAll<T>() where T : BaseXmlObject
        {
            if (CreateTableIfNotExist<T>())
                return new List<T>();
            lock (locker) { return (List<T>)Tool.DeserializeFromFile(DbName, typeof(List<T>)); }
        }

        /// <summary>
        /// Delete.
        /// </summary>
        /// <typeparam name="T">BaseXmlObject type.</typeparam>
        protected bool Delete<T>() where T : BaseXmlObject
        {
            // An Id of 0 means the object was never saved, so there is nothing to delete.
            if (Id == 0) return false;

            // si la table n'existe pas, il faut la crrer
            if (CreateTableIfNotExist<T>()) return false;

            lock (locker)
            {
                List<T> allObjs = (List<T>)Tool.DeserializeFromFile(DbName, typeof(List<T>));

                // Search and remove
                for (int i = allObjs.Count - 1; i >= 0; i--)
                    if (allObjs[i].Id == Id)
                    {
                        allObjs.RemoveAt(i);
                        Tool.SerializeToFile(allObjs, DbName);
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Drop table.
        /// </summary>    
        /// <typeparam name="T">BaseXmlObject type.</typeparam>
        /// <returns>Number of deleted Objects.</returns>
        protected int DeleteAll<T>() where T : BaseXmlObject
        {
            lock (locker)
            {
                // A missing table counts as zero deleted objects, and no file is created.
                if (!Compatibiliy.FileExist(DbName)) return 0;
                List<T> allObjs = (List<T>)Tool.DeserializeFromFile(DbName, typeof(List<T>));
                // DropTable takes locker again. Monitor locks are reentrant, so this does not
                // deadlock.
                DropTable<T>();
                return allObjs.Count;
            }
        }

        /// <summary>
        /// Enregistrer.
        /// </summary>
        /// <typeparam name="T">BaseXmlObject type.</typeparam>
        protected int Save<T>() where T : BaseXmlObject
        {
            CreateTableIfNotExist<T>();

            lock (locker)
            {
                List<T> allObjs = (List<T>)Tool.DeserializeFromFile(DbName, typeof(List<T>));

                // An Id of 0 marks a new object. The next Id is the current maximum plus 1.
                // Example: stored Ids 1, 2 and 5 give 6. If 5 is deleted, the next save gets 3, so
                // the highest Id can be reused.
                if (Id == 0)
                {
                    // génère l'ID, prend le max pour éviter les soucis si les éléments ont été effacés entre-temps
                    int maxId = 0;
                    foreach (T entity in allObjs)
                        if (entity.Id > maxId)
                            maxId = entity.Id;
                    // The Id is assigned before the write, so the object keeps it even if
                    // SerializeToFile throws.
                    Id = maxId + 1;

                    // ajoute
                    allObjs.Add((T)this);
                    Tool.SerializeToFile(allObjs, DbName);
                }
                else
                {
                    // replace
                    for (int i = 0; i < allObjs.Count; i++)
                        if (allObjs[i].Id == Id)
                        {
                            allObjs[i] = (T)this;
                            Tool.SerializeToFile(allObjs, DbName);
                            return Id;
                        }

                    // Si l'id n'est pas trouvé...
                    throw new NotFoundException("Cannot find ID {0} of {1}", Id, GetType().Name);
                }
            }

            return Id;
        }

        /// <summary>
        /// Table not exist.
        /// </summary>
        /// <typeparam name="T">BaseXmlObject type.</typeparam>
        private bool CreateTableIfNotExist<T>()
        {
            if (Compatibiliy == null)
                throw new System.Exception(string.Format("'{0}' Compatibiliy == null", GetType().Name));
            lock (locker)
            {
                // Checking and creating inside the lock means concurrent callers in this process
                // create the file only once. The method returns true only to the caller that
                // created it.
                if (!Compatibiliy.FileExist(DbName))
                {
                    Tool.SerializeToFile(new List<T>(), DbName);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// XmlObjectTable - Crée la table.
        /// </summary>
        /// <typeparam name="T">XmlObjectTable</typeparam>
        protected bool CreateTableX<T>() where T : BaseXmlObject
        {
            return CreateTableIfNotExist<T>();
        }

        /// <summary>
        /// XmlObjectTable - Drop table.
        /// </summary>
        /// <typeparam name="T">XmlObjectTable</typeparam>
        protected bool DropTable<T>() where T : BaseXmlObject
        {
            if (Compatibiliy == null) throw new System.Exception(string.Format("'{0}' Compatibiliy == null", GetType().Name));
            lock (locker)
            {
                if (Compatibiliy.FileExist(DbName))
                {
                    try { Compatibiliy.DeleteFile(DbName); }
                    catch (System.Exception ex) { throw new System.Exception(Tool.Text("RetryProblem") + " " + ex.Message); }
                    return true;
                }
            }
            return false;
        }
    }
}
