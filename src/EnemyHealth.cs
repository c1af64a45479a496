using UnityEngine;

public class EnemyHealth : MonoBehaviour
{


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void showCurrentHealth(float currentHealth, float maxHealth)
	{
		// Fill ratio in the 0 to 1 range; for example, 30 of 120 gives 0.25.
		this.GetComponent<UnityEngine.UI.Image>().fillAmount = currentHealth / maxHealth;
	}
}
