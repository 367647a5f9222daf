/*
 * Lists when an automatic apply step runs: on start, on awake, or never.
 */
namespace Alsanor.AutoApply
{
    
    public enum AutoApplySchedule
    {
        OnStart,
        OnAwake,
        Never,
    }
}
