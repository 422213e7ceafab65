/*
 * Watches what the AR camera points at. While checkCatch is set, it casts a 10-unit ray from the
 * camera every frame. On hitting an object whose name contains "yilongfly", it fires a caught
 * event with that name and stops looking. After that it checks once per second, and it fires a
 * release event with an empty name only when the ray hits nothing at all, then resumes looking.
 */
using UnityEngine;
using GameFramework;
using GameFramework.Resource;
using GameFramework.Event;
using GameFramework.DataTable;
using UnityGameFramework.Runtime;
using DG.Tweening;

namespace TeltaTix
{
    public class ArModelFly : MonoBehaviour
    {

        Ray ray;
        RaycastHit hit;

        public bool checkCatch=true;

        private float waitAndCheck = 1;
        // Use this for initialization
        void Start()
        {
            ray = new Ray(GameEntityCompment.Instances.androidCamera.transform.position, GameEntityCompment.Instances.androidCamera.transform.forward);

        }

        // Update is called once per frame
        void Update()
        {
            if (checkCatch)
            {
                ray = new Ray(GameEntityCompment.Instances.androidCamera.transform.position, GameEntityCompment.Instances.androidCamera.transform.forward);
                if (Physics.Raycast(ray, out hit, 10))
                {
                    print("There is something in front of the object!" + hit.transform.name);
                    if (hit.transform.name.Contains("yilongfly"))
                    {
                        GameEntry.Event.Fire(CameraCatchModelEventArgs.EventId, new CameraCatchModelEventArgs(hit.transform.name, true));
                        // Clearing checkCatch switches to the slower release check, so the caught
                        // event fires once per catch.
                        checkCatch = false;
                    }
                }

            }
            else
            {
                waitAndCheck -= Time.deltaTime;
                if(waitAndCheck<=0)
                {
                    waitAndCheck = 1f;
                    ray = new Ray(GameEntityCompment.Instances.androidCamera.transform.position, GameEntityCompment.Instances.androidCamera.transform.forward);
                    // Any collider within 10 units, not just the model, keeps the caught state.
                    if (!Physics.Raycast(ray, out hit, 10))
                    {
                        GameEntry.Event.Fire(CameraCatchModelEventArgs.EventId, new CameraCatchModelEventArgs( string.Empty,false));
                        checkCatch = true;
                    }
                }

                
            }

            
        }


    }
}
