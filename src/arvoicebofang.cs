/*
 * Reveals the gopoints objects one by one every 0.3 seconds and, on the tick after the last, hides
 * them all and starts over. With three points, the ticks show one, two, three, then clear.
 */
using UnityEngine;

public class arvoicebofang : MonoBehaviour
{
    public GameObject[] gopoints;
    float totalTime = 0;
    int showPointNum = 0;
    float splitTime = 0.3f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        totalTime += Time.deltaTime;
        if (totalTime > splitTime)
        {
            // Subtracting rather than zeroing keeps the leftover time, so ticks stay on a 0.3 s
            // grid.
            totalTime -= splitTime;

            if (showPointNum >= gopoints.Length)
            {
                showPointNum = 0;
                for (int i = 0; i < gopoints.Length; i++)
                {
                    gopoints[i].SetActive(false);
                }
            }
            else
            {
                gopoints[showPointNum].SetActive(true);
                showPointNum++;
            }
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < gopoints.Length; i++)
        {
            gopoints[i].SetActive(false);
            showPointNum = 0;
        }
    }
    /// <summary>
    /// On disable, every point is left visible.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < gopoints.Length; i++)
        {
            gopoints[i].SetActive(true);
        }
    }
}
