/*
 * Each frame places this object on the line between the mouse's world position and the player,
 * Ratio of the way toward the player.
 */
using UnityEngine;

public class GoInbetweenMouseAndPlayer : MonoBehaviour
{
    readonly bool ClampingOn = true;

    public float Ratio = .8f;
    public Transform Player;


    private void Update()
    {
        // Clamping keeps a cursor outside the window from pulling the point off screen; z = 10 is
        // the depth ScreenToWorldPoint projects to.
        Vector3 mousePosition = new
            (
            ClampingOn ? Mathf.Clamp(Input.mousePosition.x, 0, Screen.width) : Input.mousePosition.x,
            ClampingOn ? Mathf.Clamp(Input.mousePosition.y, 0, Screen.height) : Input.mousePosition.y,
            10
            );
        Vector3 worldMouse = Camera.main.ScreenToWorldPoint(mousePosition);

        // With Ratio 0.8, the point sits 80% of the way toward the player.
        transform.position = Vector3.Lerp(worldMouse, Player.position, Ratio);
    }
}
