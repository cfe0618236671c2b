/*
 * Waits for a released left mouse button or tap, casts a ray from the main camera through the
 * pointer, and when it hits an object named "back" sets the fade controller's fadeOutNo to 1.
 */
using UnityEngine;


public class HowToPlayController : MonoBehaviour
{

    FadeController fadeController;

    Ray ray;
    RaycastHit hit;

    // Use this for initialization
    void Start()
    {
        fadeController = gameObject.GetComponent<FadeController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == "back"){
                    fadeController.fadeOutNo = 1;
                }
            }
        }
    }
}
