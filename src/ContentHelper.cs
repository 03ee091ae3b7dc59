/*
 * Stores how far the object's world position moved since the previous frame in deltaFramePos. It
 * raises OnPosChanged every frame, moving or not, except when the previous position was exactly
 * the origin, which also skips the first frame.
 */
using UnityEngine;

public class ContentHelper : MonoBehaviour {

    private Vector3 currentFramePos;
    private Vector3 lastFramePos;
    public Vector3 deltaFramePos;

    public event System.EventHandler<System.EventArgs> OnPosChanged;

    void Start()
    {

    }

    void Update()
    {
        lastFramePos = currentFramePos;
        currentFramePos = transform.position;
        deltaFramePos = currentFramePos - lastFramePos;

        if (lastFramePos != Vector3.zero)
        {
            if (OnPosChanged != null)
            {
                OnPosChanged(this, new System.EventArgs());
            }
        }
    }
}
