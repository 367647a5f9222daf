/*
 * When the celebrating flag is added, loads the action message panel and shows a random localized
 * celebration text on it.
 */
using UnityEngine;
using Entitas;

public class ShowCelebrationPanelSystem : IReactiveSystem {

    const int numberOfCelebrationTexts = 10;
    const string celebrationTextKeyPrefix = "core.celebration.";

    public TriggerOnEvent trigger { get { return CoreMatcher.Celebrating.OnEntityAdded(); } }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        var panel = (CoreGameActionMessageController)UIScreenLoader.Load("Generated/UIScreens/CoreGameActionMessageText", null, UIScreenOptions.Default, 0);
        var celebrationText = GetRandomCelebrationText();
        panel.SetMessage(celebrationText);
    }

    string GetRandomCelebrationText() {
        var random = GameRandom.view;
        // The key is the prefix plus the drawn index; for example, index 3 gives
        // core.celebration.3.
        int randomIndex = random.RandomInt(0, numberOfCelebrationTexts);
        return Localization.GetContent(celebrationTextKeyPrefix + randomIndex);
    }

}
