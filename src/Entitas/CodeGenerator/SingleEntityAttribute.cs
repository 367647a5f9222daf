/*
 * Flag attribute for structs, classes and interfaces that holds no data.
 */
using System;

namespace Entitas.CodeGenerator
{
    [AttributeUsage(AttributeTargets.Struct
                    | AttributeTargets.Class
                    | AttributeTargets.Interface)]
    public class SingleEntityAttribute : Attribute
    {
        public SingleEntityAttribute()
        {
        }
    }
}
