/*
 * Drags the main camera with the right mouse button. Pressing records the pointer and camera
 * positions; while the button is held, the camera moves opposite to the pointer by one unit per
 * 100 pixels, so dragging 200 px right shifts it 2 units left.
 */
using UnityEngine;

public class CameraSlider : MonoBehaviour
{
    private Camera mainCamera;
    private Vector3 cameraPosition;
    private Vector3 pointerDownPosition;

    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            pointerDownPosition = Input.mousePosition;
            cameraPosition = mainCamera.transform.position;
        }
        else if (Input.GetMouseButton(1))
        {
            mainCamera.transform.position = cameraPosition + (pointerDownPosition - Input.mousePosition) / 100f;
        }
    }
}
