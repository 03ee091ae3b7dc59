/*
 * Debug keys for global game speed: Up and Down change Time.timeScale by 0.2 per press, and Space
 * toggles pause.
 */
using UnityEngine;

public class TimeMachine : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            Time.timeScale += 0.2f;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Time.timeScale = Mathf.Max(0f, Time.timeScale - 0.2f);
        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            // Resuming always sets the speed to 1, so a speed set with the arrow keys is lost
            // after a pause.
            if(Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
        }
	}
}
