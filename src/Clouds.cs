/*
 * Moves this cloud left at a random speed at a fixed height, and once it passes x = -14 it spawns
 * a random prefab cloud and destroys itself.
 */
using UnityEngine;

public class Clouds : MonoBehaviour
{
    public GameObject _Cloud;
    public GameObject[] _preClouds;
    int _randomNR;
    int _cloudYPos;
    float _cloudSpeed = 0.1f;
    float _cloudXPos = 20f;
    Vector2 _cloudPos;

    // Start is called before the first frame update
    void Start()
    {
        _Cloud = this.gameObject;
        // The integer overload is used, so the height is 7, 8 or 9.
        _cloudYPos = Random.Range(7, 10);
        _cloudSpeed = Random.Range(0.01f, 0.1f);
        


    }

    // Update is called once per frame
    void Update()
    {
        _cloudXPos += -_cloudSpeed;
        Vector2 NewPos = new Vector2(_cloudXPos, _cloudYPos);
        _Cloud.transform.position = NewPos;

        if(_cloudXPos < -14)
        {
            _randomNR = Random.Range(0, _preClouds.Length);
            // The new cloud's own Update moves it to x = 20 at its own random height.
            Instantiate(_preClouds[_randomNR], new Vector3(20, 8, 0), Quaternion.identity);
            Destroy(this.gameObject);

        }
    }
}
