/*
 * Attribute that passes the pool name "World" to the Entitas PoolAttribute base.
 */
using Entitas.CodeGenerator;

public class WorldAttribute : PoolAttribute {
    public WorldAttribute() : base("World")
    {}
}
