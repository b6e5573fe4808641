using UnityEngine;

public class ObjectDelete : MonoBehaviour
{
    /// <summary>
    /// Every spawned obstacle lives seven seconds, enough to cross the screen.
    /// </summary>
    float Timer = 7;
    void Update()
    {
        //Used to destroy the prefabs after the 7 second timer
        Timer -= Time.deltaTime;
        if(Timer <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
