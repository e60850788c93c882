/*
 * An attribute for classes or interfaces, allowed once per target and marked inherited. It carries
 * one Type, exposed read-only through ChildType. The constructor stores the argument unchecked.
 */
using System;

namespace Lanvaria.Windows.Forms.Design
{
    /// <summary>
    /// Summary description for DefaultChildTypeAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public class DefaultChildTypeAttribute : Attribute
    {
        #region Private fields
        private Type childType;
        #endregion


        #region Constructor
        public DefaultChildTypeAttribute(Type childType)
        {
            this.childType = childType;
        }
        #endregion


        #region Properties
        public Type ChildType
        {
            get { return childType; }
        }
        #endregion
    }
}
