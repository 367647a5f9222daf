/*
 * Wires two buttons to start the fake loading animation and to finish it on the assigned
 * LoadingBar.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBarTester : MonoBehaviour
{
    public Button StartButton;
    public Button FinishButton;
    public LoadingBar Bar;

    public void Start()
    {
        StartButton.onClick.AddListener(() => Bar.StartFakeLoading());
        FinishButton.onClick.AddListener(() => Bar.FinishLoading());
    }
}
