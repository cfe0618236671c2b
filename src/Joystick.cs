using UnityEngine;

/// <summary>
/// On-screen joystick: a 100 by 100 pixel touch area. A press that starts inside it drives
/// position, each axis -1 to 1, until release.
/// </summary>
public class Joystick : MonoBehaviour
{
    public const float SIZE = 100;

    public Vector2 position = Vector2.zero;
    public Boundary touchZone = new Boundary();

    bool touched;

    /// <summary>
    /// Places the touch area with its lower left corner at (x, y).
    /// </summary>
    public void ReMake(float x, float y)
    {
        touchZone.min = new Vector2(x, y);
        touchZone.max = new Vector2(x + SIZE, y + SIZE);
    }

    void Update()
    {
        Vector2 touch = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            touched = touch.x >= touchZone.min.x && touch.x <= touchZone.max.x && touch.y >= touchZone.min.y && touch.y <= touchZone.max.y;
        }

        if (touched && Input.GetMouseButton(0))
        {
            // The offset from the centre over half the size, clamped.
            position.x = Mathf.Clamp((touch.x - (touchZone.min.x + touchZone.max.x) / 2) / (SIZE / 2), -1, 1);
            position.y = Mathf.Clamp((touch.y - (touchZone.min.y + touchZone.max.y) / 2) / (SIZE / 2), -1, 1);
        }
        else
        {
            touched = false;
            position = Vector2.zero;
        }
    }
}
