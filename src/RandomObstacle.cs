using UnityEngine;


public class RandomObstacle : MonoBehaviour
{
    public int RandomCheck;
    public int MaxRandom = 10;
    public int MinRandom = 0;
    public Transform Boat;
    public Transform[] LowObstacle;
    public Transform HighObstacle;
    public float yPosition;
    public float zPosition;
    public float MaxTime = 7;
    public float MinTime = 3;
    public int ArrayElement;
    public bool spawnerCheck = false;
    public float SpawnTimer = 3;

    
    void Update()
    {
        SpawnTimer -= Time.deltaTime;
        
        // Per-frame steps: MaxTime falls from 7 to 3 and MinTime from 3 to 2, so spawns speed up;
        // at 60 fps MaxTime takes about 44 seconds.
        if(MaxTime > 3)
            MaxTime -= 0.0015f;

        else
            MaxTime = 3;

        if (MinTime > 2)
            MinTime -= 0.0007f;
        else
            MinTime = 2;

        if (SpawnTimer <= 0)
        {
            spawnerCheck = true;
            // Random.Range with floats includes both ends, so waits run from MinTime to MaxTime.
            SpawnTimer = Random.Range(MinTime, MaxTime);
        }

        if(spawnerCheck == true)
        {
            //Creating randoms for all the tings
            RandomCheck = Random.Range(MinRandom, MaxRandom);
            //Higher spawn rate here
            if (RandomCheck >= 5)
            {

                //Sets a random height for the high obstacle
                yPosition = Random.Range(6.5f, 9f);
                //Spawns in the high item with random height
                Instantiate(HighObstacle, new Vector3(20, yPosition, 3), Quaternion.identity);
                // A high spawn shifts the window down so low obstacles grow likelier, and a low
                // spawn shifts it up; the bounds below reset the window once it drifts too far.
                MinRandom--;
                MaxRandom--;
            }

            //Low spawn rate here
            else if (RandomCheck < 5)
            {
                //Random elements from the array gets spawned in
                ArrayElement = Random.Range(0, 5);

                //Slight Ypos change for some elements
                if (ArrayElement == 0)
                {
                    yPosition = -7;
                    zPosition = 0;
                }

                else if (ArrayElement == 3)
                {
                    yPosition = -4.5f;
                    zPosition = 0;
                }

                else if (ArrayElement == 4)
                {
                    yPosition = -5.3f;
                    zPosition = 2.5f;
                }

                else
                {
                    yPosition = -5;
                    zPosition = 0;
                }

                //Spawns in the random item
                Transform Instance = Instantiate(LowObstacle[ArrayElement], new Vector3(20, yPosition, zPosition), Quaternion.identity);
                //Turns the last element around
                if (ArrayElement == 4)
                    Instance.transform.localRotation = Quaternion.Euler(0, 180, 0);

                MinRandom++;
                MaxRandom++;
            }

            spawnerCheck = false;
        }

        //If statement to move the spawn rate between high and low
        if (MaxRandom <= 6)
        {
            // With the window -3 to 6 only 2 of 10 draws are high; with 3 to 12, 8 of 10 are.
            MinRandom = -3;
            MaxRandom = 7;
        }

        else if(MaxRandom >= 14)
        {
            MinRandom = 3;
            MaxRandom = 13;
        }
        
    }
}
