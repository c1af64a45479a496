using UnityEngine;

/// <summary>
/// Holds inspector references only. No behaviour runs from this component.
/// </summary>
public class spellCast : MonoBehaviour
{
    public GameObject ce1;
    public GameObject ce2;
    public GameObject ce;
    public GameObject ca1;
    public GameObject ca2;
    public GameObject ca;
    public GameObject ae1;
    public GameObject ae2;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
