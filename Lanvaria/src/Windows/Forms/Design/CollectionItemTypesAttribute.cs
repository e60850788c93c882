/*
 * A class-level attribute that can be applied several times to one class. It carries one Type,
 * exposed read-only through CollectionType. The constructor stores the argument as given, null
 * included.
 */
using System;

namespace Lanvaria.Windows.Forms.Design
{
    /// <summary>
    /// Summary description for CollectionItemTypesAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CollectionItemTypesAttribute : Attribute
    {
        #region Private fields
        private Type collectionType;
        #endregion


        #region Constructor
        public CollectionItemTypesAttribute(Type collectionType)
        {
            this.collectionType = collectionType;
        }
        #endregion


        #region Properties
        public Type CollectionType
        {
            get { return collectionType; }
        }
        #endregion
    }
}
