/*
 * While the parent's MeshRenderer is enabled, shows children 1 to the last one at a time over
 * spaceTime seconds, stopping on the last; child 0 is left as it was.
 */
using UnityEngine;

public class VuforiaJinDuTiao : MonoBehaviour {

    float calcTime = 0;
    public float spaceTime = 1;
    int index = 0;
    void Start ()
    {
        transform.localEulerAngles = new Vector3(-90,180,0);
        transform.localScale = new Vector3(10,10,10);
        for (int i = 1; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    void Update ()
    {
        if (transform.parent.GetComponent<MeshRenderer>().enabled)
        {
            calcTime += Time.deltaTime;
            // E.g. 5 children and spaceTime 1 give a 0.25s step; with one child the divisor is 0,
            // so no finite interval results and nothing is shown.
            if (calcTime >= spaceTime/(transform.childCount-1))
            {
                calcTime = 0;
                index += 1;
                if (index <= transform.childCount - 1)
                {
                    transform.GetChild(index).gameObject.SetActive(true);
                    if (index > 1)
                    {
                        transform.GetChild(index-1).gameObject.SetActive(false);
                    }
                }
            }
        }        
    }
}
