/*
 * Attribute for fields and properties that holds a single key string.
 */
using System;

namespace Entitas.CodeGenerator
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class IndexKeyAttribute : Attribute
    {
        public readonly string key;

        public IndexKeyAttribute(string key)
        {
            this.key = key;
        }
    }
}
