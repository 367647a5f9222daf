/*
 * Attribute for structs, classes and interfaces with one flag, generateIndex, which is true unless
 * the constructor is passed false.
 */
using System;

namespace Entitas.CodeGenerator
{
    [AttributeUsage(AttributeTargets.Struct
                    | AttributeTargets.Class
                    | AttributeTargets.Interface)]
    public class DontGenerateAttribute : Attribute
    {
        public readonly bool generateIndex;

        public DontGenerateAttribute(bool generateIndex = true)
        {
            this.generateIndex = generateIndex;
        }
    }
}
