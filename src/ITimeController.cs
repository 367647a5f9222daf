/*
 * Sets and reads the time scale as a float.
 */
using Entitas;

public interface ITimeController
{
    void SetTimeScale(float timeScale);
    float GetTimeScale();
}
