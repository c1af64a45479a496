using UnityEngine;

public class ArrowPointing : MonoBehaviour
{
	private float pt=0;
	bool flag = true;

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update ()
	{
			// Moves only during the first second after start, since pt is never reset.
			pt = pt + Time.deltaTime;
			if(pt<1)
			transform.Translate(-transform.up * Time.deltaTime);
	}
}
