/*
 * Data-free Core marker; PhaseCleanupSystem removes it from every entity each run.
 */
using Entitas;

[Core]
public class SuperGemActivatedComponent : IComponent
{
}
