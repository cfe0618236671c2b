using UnityEngine;

/// <summary>
/// Fades the screen out once fadeOutNo is set, then loads its scene: 1 menu, 2 loading, 3
/// howtoplay, 5 complete. 0 means no fade.
/// </summary>
public class FadeController : MonoBehaviour
{
    public const float FADETIME = 0.5f;

    public int fadeOutNo = 0;
    public float alpha = 0;

    void Update()
    {
        if (fadeOutNo == 0)
        {
            return;
        }

        // The fade runs on deltaTime, so it stands still while time is stopped.
        alpha += Time.deltaTime / FADETIME;
        if (alpha >= 1)
        {
            switch (fadeOutNo)
            {
                case 1: Application.LoadLevel("menu"); break;
                case 2: Application.LoadLevel("loading"); break;
                case 3: Application.LoadLevel("howtoplay"); break;
                case 5: Application.LoadLevel("complete"); break;
            }
        }
    }
}
