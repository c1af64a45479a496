/*
 * Casts a rope from the camera through a point two-thirds up the screen, draws it growing from the
 * origin transform, then pulls the player along it. A successful raycast sets isPressed, so Update
 * redraws the line and starts move each frame until isStop is set. While counterFlag is 1, new
 * shots are ignored. Arriving within 0.2 units clears counterFlag and flagLinePos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrawLine: MonoBehaviour
{
	public Transform origin;
	public Transform destination;
	public float lineDrawSpeed = 6f;
	
	public float moveSpeed = 0.01f;

	LineRenderer lineRenderer;
	float counter;
	float dist;
	bool flagLinePos;
	
	Vector3 hitPoint;
	public GameObject player;
	int counterFlag=0;
	Vector3 fHitPoint;

	Vector3 dirction;
	bool isStop=false;
	Ray ray;

	
	bool isPressed=false;

	bool isEmpty=false;
	public int totalWeapons = 3;
	int index;
	public bool isShooter;


	// Start is called before the first frame update
	void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }
	
	// Update is called once per frame
	void Update()
	{
		// On a 720-pixel-tall screen, the height divided by 1.5 gives y = 480.
		ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height/1.5f, 0f));
		Debug.DrawRay(ray.origin , ray.direction* 1000f, Color.yellow);

		if (isPressed && !isStop)
        {
            lineRendererFunc();
            StartCoroutine(move());
		}
		
	}

    public void raycast()
	{
		
		if (counterFlag == 0)
		{

			// 1 << 8 is 256; inverting it hits every layer except layer 8.
			int ignoreLayerMask = 1 << 8;
			ignoreLayerMask = ~ignoreLayerMask;

			dirction = ray.direction;
			RaycastHit hit;

			if (Physics.Raycast(ray.origin, dirction, out hit, Mathf.Infinity, ignoreLayerMask))
            {
				fHitPoint = hit.point;
				counterFlag = 1;
				Debug.Log("name\t" + hit.collider.name);


			}


			if (isShooter)
			{
				emptyhands();
			}
			
			
		}

	}


	IEnumerator move()
    {
		// Each coroutine waits one second and then takes a single step.
		yield return new WaitForSeconds(1f);
		player.GetComponent<Rigidbody>().isKinematic = true;

		if (player.GetComponent<Rigidbody>().isKinematic)
		{

			player.transform.LookAt(fHitPoint);
			// Lerp by Time.deltaTime covers a fraction of the remaining gap, so the steps shrink
			// near the target.
			player.transform.position = Vector3.Lerp(player.transform.position, fHitPoint, Time.deltaTime);
			float dist = Vector3.Distance(player.transform.position, fHitPoint);
			if (dist<0.2f)
			{
				isStop = true;
				Debug.Log("finished");
				counterFlag = 0;
				flagLinePos = false;
				player.GetComponent<Animator>().SetBool("isSpider", false);

			}
		}
		

		

    }

	public void spiderButtonPressed()
    {
		raycast();
		// A shot that hits nothing leaves the player where they are.
		if (counterFlag == 0)
		{
			return;
		}
        player.GetComponent<Animator>().SetBool("isSpider", true);
        isPressed = true;
		isStop = false;

    }


	public void lineRendererFunc()
    { 
		lineRenderer.SetWidth(0.1f, 0.1f);
		dist = Vector3.Distance(origin.position, fHitPoint);

		if (!flagLinePos)
		{
			 hitPoint = fHitPoint;

			// The rope ends two units above the hit point.
			hitPoint.y += 2f;

			flagLinePos = true;
			// Each shot's rope grows again from the hand.
			counter = 0;

			GamePlaymanager._instance.RopeThroughSound.Play();

		}

		

		lineRenderer.SetPosition(0, origin.position);

		if (counter < dist)
		{
			// At the default speed of 6, counter grows by about 0.0167 a frame. Mathf.Lerp clamps
			// this fraction at 1, so x stops at dist.
			counter += .1f / lineDrawSpeed;

			float x = Mathf.Lerp(0, dist, counter);

			Vector3 pointA = origin.position;
			Vector3 pointB = hitPoint;

			// Direction comes from the raised hitPoint, but the length comes from dist to
			// fHitPoint.
			Vector3 pointAlongLine = x * Vector3.Normalize(pointB - pointA) + pointA;

			lineRenderer.SetPosition(1, pointAlongLine);
		
		}

		
		
		

    }

	void emptyhands()
    {
        // Advances the equip slot once for each of totalWeapons.
        for (int i = 0; i < totalWeapons; i++)
        {
			Invector.vItemManager.vEquipArea.instance.NextEquipSlot();

			Debug.Log("for" + i);




		}

    }
}
