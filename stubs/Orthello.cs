// Stand-in for Orthello 2D: sprites that show a frame of a container (an atlas), or an image. Nothing
// is drawn.
using UnityEngine;

public class OTContainer : MonoBehaviour
{
}

public class OTSprite : MonoBehaviour
{
    public OTContainer spriteContainer;
    public int frameIndex;
    public Texture image;

    // The sprite's 2D position: moves the transform in x and y.
    public Vector2 position
    {
        get => transform.position;
        set => transform.position = new Vector3(value.x, value.y, transform.position.z);
    }
}

public static class OT
{
    // The OTContainer on the scene object of that name.
    public static OTContainer ContainerByName(string name)
    {
        GameObject container = GameObject.Find(name);
        return container == null ? null : container.GetComponent<OTContainer>();
    }
}
