/// <summary>
/// Receiver that handles a wind step through HandleWindStep.
/// </summary>
public interface IWindStepHandler
{
    void HandleWindStep();
}
