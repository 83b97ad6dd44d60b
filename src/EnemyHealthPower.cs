using UnityEngine;

public class EnemyHealthPower : MonoBehaviour {
    public float scaleValue = 0.23f;    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void DecreaseValue()
    {
        // Each call narrows only the x scale by scaleValue; y and z stay as they are.
        transform.localScale -= new Vector3(scaleValue,0,0);
    }
}
