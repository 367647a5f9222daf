/*
 * Flag component; DamagingFeature clears it from every holder once damage stops spreading.
 */
using Entitas;

[Core]
public class DamagedByGemThisTurnComponent : IComponent
{
}
