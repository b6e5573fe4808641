using UnityEngine;

public class WaterControll : MonoBehaviour
{
    public GameObject _micController;
    public GameObject _water;

    public Vector2 _waterPos;

    public float _waterYPos;
    public float _loudness;
    /// <summary>
    /// Loudness is scaled by sensitivity before smoothing, so it sets how high the voice lifts the
    /// water.
    /// </summary>
    [Range(5f, 15f)]
    public float _micSensitivity = 10;

    public float _smoothAverage;
    public float[] _smoothArray;

    public int _smoothArraySize = 10;

    // Start is called before the first frame update
    void Start()
    {
        _micController = GameObject.Find("MicController");
        _water = GameObject.FindGameObjectWithTag("Water");
        // The size is read only here; changing _smoothArraySize later has no effect.
        _smoothArray = new float[_smoothArraySize];
    }

    // Update is called once per frame
    void Update()
    {
        _loudness = _micController.GetComponent<MicControl>().loudness * _micSensitivity;

        WaterTracking();

        _waterYPos = _smoothAverage;
        // The water's height is the average loudness offset by -7.5, so silence leaves it at -7.5.
        Vector2 waterMove = new Vector2(-5, _waterYPos-7.5f);
        _water.transform.position = waterMove;

    }

    void WaterTracking()
    {
        // Shifts from the end down to 1 so each value moves once before index 0 is overwritten.
        for (int i = _smoothArray.Length - 1; i >= 1; i--)
        {
            //pushing back
            PushThingsFurtherBackInTheArray(i);
        }
        UpdateIndexNumberZero();
        AverageThatShit();
    }

    //sets up to push back
    void PushThingsFurtherBackInTheArray(int id)
    {
        if(id > 0)
        {
            _smoothArray[id] = _smoothArray[id - 1];
        }
    }
    //sets the newest number in the array to index number 0
    void UpdateIndexNumberZero()
    {
        _smoothArray[0] = _loudness;
    }
    //averages out the big slow lumm'
    float AverageThatShit()
    {
        float SmoothingTotal = 0f;
        for(int x = 0; x < _smoothArray.Length; x++)
        {
            SmoothingTotal += _smoothArray[x];
        }

        // Averages the last _smoothArraySize frames; with 10 frames, a single loud frame of 8
        // raises the water by 0.8.
        return _smoothAverage = SmoothingTotal / _smoothArray.Length;
    }

}
