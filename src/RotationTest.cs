/*
 * Tilts the object back and forth about the world X axis. The timer drops 10 per second from 20,
 * so each swing lasts about 2 seconds and covers about 20 degrees before the direction flips.
 */
using UnityEngine;

public class RotationTest : MonoBehaviour
{
    public float timer = 20f;
    public bool check = false;


    // Update is called once per frame
    void Update()
    {
        //Rotation test
        if (check == false)
        {
            transform.Rotate(Vector3.right * Time.deltaTime * 10, Space.World);
            timer -= Time.deltaTime * 10;

            if (timer <= 0)
            {
                check = true;
            }
        }

        else if (check == true)
        {
            transform.Rotate(Vector3.right * Time.deltaTime * -10, Space.World);
            timer -= Time.deltaTime * 10;

            if(timer <= 0)
            {
                check = false;
            }
        }

        // This reset runs in the same frame as the flip, so the next swing also starts from 20.
        if (timer <= 0)
            timer = 20;
    }
}
