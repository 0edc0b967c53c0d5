/*
 * Runs as one coroutine on this component: it captures the camera's position and size when the
 * zoom starts, eases to the target, waits for the caller's routine to end, then eases back to the
 * captured values before onEnd.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the main camera to x and zooms in, runs a routine there, then zooms back and calls onEnd.
/// </summary>
public class TutorialSceneCameraScaler : Singleton<TutorialSceneCameraScaler>
{
    public float zoomSize = 3f;
    public float zoomTime = 1f;

    public TutorialSceneCameraScaler()
    {
        instance = this;
    }

    public void StartZoom(float x, IEnumerator routine, Action onEnd)
    {
        StartCoroutine(Zoom(x, routine, onEnd));
    }

    private IEnumerator Zoom(float x, IEnumerator routine, Action onEnd)
    {
        Camera camera = InterfaceController.MainCamera;
        Vector3 startPosition = camera.transform.position;
        float startSize = camera.orthographicSize;
        // Only x moves; height and depth stay as they were.
        Vector3 zoomPosition = new Vector3(x, startPosition.y, startPosition.z);
        yield return Move(camera, startPosition, zoomPosition, startSize, zoomSize);
        yield return StartCoroutine(routine);
        yield return Move(camera, zoomPosition, startPosition, zoomSize, startSize);
        if (onEnd != null)
        {
            onEnd();
        }
    }

    private IEnumerator Move(Camera camera, Vector3 from, Vector3 to, float fromSize, float toSize)
    {
        // Eases linearly over zoomTime seconds of scaled time. With zoomTime 1 and 0.4 s frames,
        // t/zoomTime is 0, 0.4, 0.8, then the lines after the loop snap to the exact target. With
        // zoomTime 0 or less it jumps at once.
        for (float t = 0f; t < zoomTime; t += Time.deltaTime)
        {
            camera.transform.position = Vector3.Lerp(from, to, t / zoomTime);
            camera.orthographicSize = Mathf.Lerp(fromSize, toSize, t / zoomTime);
            yield return null;
        }
        camera.transform.position = to;
        camera.orthographicSize = toSize;
    }
}
