/*
 * Sits on the core game's main camera and fits the board into the screen. The board is shown in a
 * band of the screen between lowerGameBoardStartInViewport and upperGameBoardStartInViewport
 * (viewport heights, 0 at the bottom and 1 at the top), leaving the rest to the HUD above and the
 * companions below; the board shader fades out pieces at these heights. ScaleCamera zooms out
 * until a board of the given size fits the screen's width (with a margin of sideMargin cells on
 * each side) and the band's height, never closer than the scene's zoom. The camera's scale follows
 * its zoom, so what hangs on the camera keeps its size on screen. GetYOffset says how far the
 * camera sits above the board's centre so that the centre shows in the middle of the band.
 */
using UnityEngine;

public class CoreGameCameraController : MonoBehaviour
{
    public float upperGameBoardStartInViewport = 0.8f;
    public float lowerGameBoardStartInViewport = 0.2f;
    public float sideMargin = 0.5f;

    Camera _camera;
    float _sceneOrthographicSize;

    void Awake()
    {
        _camera = GetComponent<Camera>();
        _sceneOrthographicSize = _camera.orthographicSize;
    }

    public void ScaleCamera(int width, int height)
    {
        float sizeForWidth = (width + 2f * sideMargin) / (2f * _camera.aspect);
        float sizeForHeight = height / (2f * (upperGameBoardStartInViewport - lowerGameBoardStartInViewport));
        float size = Mathf.Max(_sceneOrthographicSize, Mathf.Max(sizeForWidth, sizeForHeight));

        _camera.orthographicSize = size;
        transform.localScale = Vector3.one * (size / _sceneOrthographicSize);
    }

    public float GetYOffset()
    {
        float boardCenterInViewport = (upperGameBoardStartInViewport + lowerGameBoardStartInViewport) / 2f;
        return (0.5f - boardCenterInViewport) * 2f * _camera.orthographicSize;
    }
}
