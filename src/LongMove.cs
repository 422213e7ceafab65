/*
 * After passTime seconds of being enabled, freezes the first child's animation, hides its second
 * child and spins its first grandchild about the down axis at 100 degrees per second; each
 * OnEnable restarts the three-second wait.
 */
using UnityEngine;

public class LongMove : MonoBehaviour
{

    [SerializeField]
    private float passTime = 3f;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        passTime -= Time.deltaTime;
        if (passTime < 0)
        {
            transform.GetChild(0).localEulerAngles = Vector3.zero;
            transform.GetChild(0).GetComponent<Animator>().enabled = false;
            transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).GetChild(0).transform.Rotate(Vector3.down * Time.deltaTime * 100);
        }
    }

    private void initData()
    {
        transform.GetChild(0).GetComponent<Animator>().enabled = true;
        transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        passTime = 3f;
    }
    private void OnEnable()
    {
        initData();
    }
}
