/*
 * Attribute for structs, classes and interfaces that stores the component names passed to it, in
 * order, in a read-only field.
 */
using System;

namespace Entitas.CodeGenerator
{
    [AttributeUsage(AttributeTargets.Struct
                    | AttributeTargets.Class
                    | AttributeTargets.Interface)]
    public class CustomComponentNameAttribute : Attribute
    {
        public readonly string[] componentNames;

        public CustomComponentNameAttribute(params string[] componentNames)
        {
            this.componentNames = componentNames;
        }
    }
}
