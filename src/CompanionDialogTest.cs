/*
 * Test behaviour that, on Start, loads the companion dialog screen and plays a three-line dialog
 * for Companion1_1 with idle, scared and happy emotions. It uses no offset, no delay, the default
 * size and no highlight mask.
 */
using UnityEngine;

public class CompanionDialogTest : MonoBehaviour
{
    void Start()
    {
        var dialog = new CompanionDialog {
            lines = new[] {
                new CompanionDialogLine {
                    textkey = "tutorial.matching.dialog.0",
                    emotion = CompanionState.DialogIdle
                },
                new CompanionDialogLine {
                    textkey = "tutorial.matching.dialog.1",
                    emotion = CompanionState.DialogScared
                },
                new CompanionDialogLine {
                    textkey = "tutorial.matching.dialog.2",
                    emotion = CompanionState.DialogHappy
                }
            },
            companion = CompanionType.Companion1_1
        };

        var screen = UIScreenLoader.Load<CompanionDialogController>("Generated/UIScreens/CompanionDialog");

        screen.StartDialog(dialog, 0);
    }

}
