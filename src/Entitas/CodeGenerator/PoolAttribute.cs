/*
 * Attribute that may appear several times on one type, with each instance naming a pool. The name
 * defaults to Pool.
 */
using System;

namespace Entitas.CodeGenerator
{
    [AttributeUsage(AttributeTargets.Struct
                    | AttributeTargets.Class
                    | AttributeTargets.Interface,
                    AllowMultiple = true)]
    public class PoolAttribute : Attribute
    {
        public readonly string poolName;

        public PoolAttribute(string poolName = "Pool")
        {
            this.poolName = poolName;
        }
    }
}
