/*
 * Draws a shadow under the parent Character at the height the character had on Start, and fades
 * the shadow out as the character rises above that height.
 */
using ZendaRa.StrategyGameKit;
using UnityEngine;

public class ShadowFollower : MonoBehaviour
{
    private 
    Character player;
    private 
    SpriteRenderer shadow;
    private 
    float groundY;
    public 
    float hideHeight = 0.3f;


    // Use this for initialization
    void Start ()
    {
        player = GetComponentInParent<Character>();
        shadow = GetComponent<SpriteRenderer>();
        groundY = player.transform.position.y;
    }
	
	// Update is called once per frame
	void Update ()
    {
        shadow.transform.position = new Vector3(player.transform.position.x, groundY + 0.1f, player.transform.position.z);
        // Alpha falls linearly with height. With hideHeight 0.3, standing gives 1, a rise of 0.15
        // gives 0.5, and a rise of 0.3 gives 0.
        shadow.color = new Color(1, 1, 1, 1 - (player.transform.position.y - groundY) / hideHeight);
    }
}
