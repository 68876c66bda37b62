using UnityEngine;

public class Pickga : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Destroys the whole GameObject, not just this component.
	/// </summary>
	public void Destro() {
		Destroy (gameObject);
	}
}
