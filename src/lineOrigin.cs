using UnityEngine;

public class lineOrigin : MonoBehaviour
{
    public GameObject cam;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the camera's rotation only while the camera is active. Otherwise the last
        // rotation is kept.
        if (cam.activeInHierarchy)
        {
            transform.rotation = cam.transform.rotation;
        }
    }
}
