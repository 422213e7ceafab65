/*
 * Spins the object about its y axis while it is dragged with the pointer.
 */
using UnityEngine;

public class ArModelRotateBySelf : MonoBehaviour
{

    private float posx;


    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDrag()
    {
        Debug.Log("OnMouseDrag---------------------------");
        // Turns by the previous x minus the current x, then stores the current x. OnMouseDown
        // seeds the previous x so the first drag frame does not jump. Moving from 200 to 180
        // pixels turns the object 20 degrees.
        transform.Rotate(new Vector3(0, posx - Input.mousePosition.x, 0));
        posx = Input.mousePosition.x;
    }
       
    void OnMouseEnter()
    {
        Debug.Log("OnMouseEnter---------------------------");
    }

    void OnMouseDown()
    {
        posx = Input.mousePosition.x;
    }

    private void OnMouseExit()
    {
        Debug.Log("OnMouseExit---------------------------");
    }
}
