using UnityEngine;
public class SingleMission : MonoBehaviour {
	/// <summary>
	/// Per-organ mission flags: what must be removed or placed, the current state, and whether
	/// anaesthetic is needed.
	/// </summary>
	public class Organ 
	{
		public bool MustBeRemoved;
		public bool MustBePlaced;
		public bool Removed;
		public bool Placed;
		public bool AnaesteticRequired;
		public Collider ColliderInsideBody;
		public Transform TargetPlaceInsideBody;
	}
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
