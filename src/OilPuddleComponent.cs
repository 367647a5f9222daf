/*
 * Flag that GrowOilSystem reads to find oil puddles in the base layer.
 */
using Entitas;

[Core]
public class OilPuddleComponent : IComponent {}
