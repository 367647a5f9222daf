/*
 * Flag that GrowOilSystem reads to find cells already covered by oil.
 */
using Entitas;

[Core]
public class OilCoverComponent : IComponent {}
