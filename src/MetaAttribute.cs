/*
 * Attribute that passes the pool name "Meta" to the Entitas PoolAttribute base.
 */
using Entitas.CodeGenerator;

public class MetaAttribute : PoolAttribute {
    public MetaAttribute() : base("Meta")
    {}
}
