/*
 * Attribute that passes the pool name "Core" to the Entitas PoolAttribute base.
 */
using Entitas.CodeGenerator;

public class CoreAttribute : PoolAttribute {
    public CoreAttribute() : base("Core")
    {}
}
