/*
 * Attribute for structs, classes and interfaces that carries one prefix string, given to its
 * constructor and kept in a read-only field.
 */
using System;

namespace Entitas.CodeGenerator
{
    [AttributeUsage(AttributeTargets.Struct
                    | AttributeTargets.Class
                    | AttributeTargets.Interface)]
    public class CustomPrefixAttribute : Attribute
    {
        public readonly string prefix;

        public CustomPrefixAttribute(string prefix)
        {
            this.prefix = prefix;
        }
    }
}
