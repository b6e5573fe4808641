/*
 * Keeps the tagged boat afloat on the water and ends the run when it hits something. Update
 * measures the boat's height above the water, retunes _buoyancy near the surface, lifts the boat
 * when it sinks and rocks it from side to side. The trigger callbacks reuse the _speed and
 * _buoyancy values set in Update. A collision saves the NewHighScore score to PlayerPrefs and
 * reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Rigidbody))]
public class BoatControll : MonoBehaviour
{
    public Rigidbody _rigidbody;

    public GameObject _boat;
    public GameObject _water;
    public GameObject _spawner;
    public GameObject _menu;


    public float _buoyancy = 20f;
    public Vector3 _speed;
    private float _velocity = 5f;
    public bool _right;
    public int _time;
    public int _subTime;
    public int _HighScore;
    public NewHighScore _ScoreScript;

    // Start is called before the first frame update
    void Start()
    {
        _boat = GameObject.FindGameObjectWithTag("Boat");
        _water = GameObject.FindGameObjectWithTag("Water");
        _rigidbody = _boat.GetComponent<Rigidbody>();
        _HighScore = PlayerPrefs.GetInt("highscore");
        _ScoreScript = GameObject.Find("Score Counter").GetComponent<NewHighScore>();
    }

    // Update is called once per frame
    void Update()
    {
        _speed = _rigidbody.velocity;
        // This changes _buoyancy only when the boat sits just above the water. A gap of 0.4 gives
        // 10 / 0.5 = 20, which is kept, while gaps above about 0.73, or at or below -0.1, leave
        // the old value.
        if (10 / (_boat.transform.position.y - _water.transform.position.y + 0.1f) >= 12)
        {
            _buoyancy = 10 / (_boat.transform.position.y - _water.transform.position.y + 0.1f);
        }
        //Adding force if below water
        if (_boat.transform.position.y < _water.transform.position.y)
        {
            // The rise speed is twice the depth, with 7 as the lowest value: 5 units under gives
            // 10, and 1 unit under gives 7.
            if (-(_boat.transform.position.y - _water.transform.position.y) * 2 > 7)
            {
                _velocity = -(_boat.transform.position.y - _water.transform.position.y) * 2;
            }
            else
            {
                _velocity = 7;
            }
            _rigidbody.velocity = transform.up * _velocity;
        }

        //Rotating Left and Right
        if (_boat.transform.rotation.z <= -0.1f)
        {
            // rotation.z is a quaternion component, not an angle, so the rocking direction flips
            // past ±0.1 while the boat turns 0.25 degrees each frame.
            _right = true;
        }

        if (_boat.transform.rotation.z > 0.1f)
        {
            _right = false;
        }

        if (_right == true)
        {
            _boat.transform.Rotate(Vector3.forward / 4);
        }

        else
        {
            _boat.transform.Rotate(Vector3.forward / -4);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Brakes the boat on entering the water by pushing against the velocity read in the latest
        // Update, scaled by 40.
        _rigidbody.AddForce(-_speed * 40);
    }

    private void OnTriggerStay(Collider other)
    {
        //adding buoyancy
        if (_boat.transform.position.y > _water.transform.position.y)
        {
            _rigidbody.AddForce(transform.up * _buoyancy);
        }
    }

    private void OnCollisionEnter()
    {
        if (_ScoreScript.CurrentScore > _HighScore)
        {
            PlayerPrefs.SetInt("highscore", _ScoreScript.CurrentScore);
        }
        PlayerPrefs.SetInt("LastScore", _ScoreScript.CurrentScore);
        PlayerPrefs.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        Destroy(gameObject);
    }

    private void FixedUpdate()
    {

        // _time goes up once every 51 fixed steps: reaching 0 adds one and reloads 50 to count
        // down again.
        if (_subTime > 0)
        {
            _subTime--;
        }

        else if (_subTime <= 0)
        {
            _time++;
            _subTime = 50;
        }

    }
}
