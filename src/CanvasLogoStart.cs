/*
 * Destroys its own GameObject 1.5 seconds after start becomes true, set either through
 * InitiateStart or directly by CanvasLogoStartButton. The timer advances only while start is true.
 */
using UnityEngine;

public class CanvasLogoStart : MonoBehaviour
{
    public GameObject levelTest; 

    public bool start;

    float timer;

    // Update is called once per frame
    void Update()
    {
        if(start)
        {
            timer = timer + Time.deltaTime;
            if(timer >= 1.5f)
            {
                Destroy (this.gameObject);
            }
        }
    }

    public void InitiateStart ()
    {
        start = true;
    }
}
