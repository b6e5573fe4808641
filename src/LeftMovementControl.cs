using UnityEngine;

public class LeftMovementControl : MonoBehaviour
{
    public Transform Thing;


    // Update is called once per frame
    void Update()
    {

        // Slides the object left at 6 units a second, independent of frame rate.
        Thing.localPosition += Vector3.right * Time.deltaTime * -6;
    }
}
