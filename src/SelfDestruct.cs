using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float Countdown;
    // Update is called once per frame
    void Update()
    {
        // Countdown counts seconds; a value of 0 or less destroys the object on its next Update.
        Countdown -= Time.deltaTime;

        if (Countdown <= 0)
        {
            Destroy(gameObject);
        }
    }
}
