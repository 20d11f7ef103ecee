/*
 * Moves an organ into a free slot listed for its organ type and keeps each slot's busy flag in
 * step. Awake finds the slot list, and Start claims a slot the organ already sits on. A touch
 * release inside the mission collider starts an animated move to a random free slot, and
 * BreakOrgan frees the slot again.
 */
using UnityEngine;
using System.Collections.Generic;


public class OrganAutoPlacer : MonoBehaviour {
	public bool IsInsideMissionCollider = false;
	public AllOrgansCorrectPlaces.OrganType organType;
	public AllOrgansCorrectPlaces.Places MyPlaces;
	public Transform TargetTransform;

	/// <summary>
	/// Parallel lists: Indexes maps each free slot back to its position in MyPlaces.
	/// </summary>
	List<Transform> FreePlaces;
	List<int> Indexes;

	public enum State{
		notPlaced,
		isMovingToPlace,
		isPlaced
	}
	public State state = State.notPlaced;
	Rigidbody rb;
	gOrgans gorgans;

	/// <summary>
	/// Frees the current slot first so the organ may pick it again. With no free slot the organ
	/// stays where it is, unplaced.
	/// </summary>
	public void StartAutoPlacement(){
		BreakOrgan ();

		TargetTransform = null;
		FreePlaces = new List<Transform>();
		Indexes = new List<int>();
		for(int i = 0; i < MyPlaces.places.Length; i++){
			if(!MyPlaces.busy[i]){
				FreePlaces.Add (MyPlaces.places[i]);
				Indexes.Add(i);
			}
		}
		if(FreePlaces.Count == 0) return;
		int randomFreePlace = Random.Range(0, FreePlaces.Count);
		TargetTransform = FreePlaces[randomFreePlace];
		MyPlaces.busy[Indexes[randomFreePlace]] = true;
		if(TargetTransform != null){
			state = State.isMovingToPlace;
			rb.isKinematic = true;
		}

	}

	public void BreakOrgan(){
		for(int i = 0; i < MyPlaces.places.Length; i++){
			if(TargetTransform == MyPlaces.places[i]){
				MyPlaces.busy[i] = false;
				Debug.Log(gameObject + "   " + i);
				TargetTransform = null;
			}
		}
		state = State.notPlaced;
		transform.SetParent(null);
	}

	void CheckIfBusy(){
		if(!MissionController.Instance.currentMission.DisabledObjects.Contains(gameObject)){
		for(int i = 0; i < MyPlaces.places.Length; i++){
			// Within about 0.03 units (squared distance 0.001) the organ counts as placed there,
			// unless the current mission lists it as disabled.
			if((MyPlaces.places[i].position-transform.position).sqrMagnitude<0.001f){
				TargetTransform = MyPlaces.places[i];
					MyPlaces.busy[i] = true;
					PlaceIt ();

			}
		}
	}
	}

	public void TouchRelease(){
		if(IsInsideMissionCollider){
			StartAutoPlacement();
		}
	}

	
	void Awake () {
	
				// The last AllPlaces entry matching organType wins.
				for(int i = 0; i < AllOrgansCorrectPlaces.Instance.AllPlaces.Length; i++){
					if(organType == AllOrgansCorrectPlaces.Instance.AllPlaces[i].organType){
						MyPlaces = AllOrgansCorrectPlaces.Instance.AllPlaces[i];
					}
				}

				rb = GetComponent<Rigidbody>();
				gorgans = GetComponent<gOrgans>();

	}

	void Start () {
		CheckIfBusy ();
	}
	void PlaceIt(){
		transform.position = TargetTransform.position;
		transform.rotation = TargetTransform.rotation;
		transform.SetParent(TargetTransform);
		state = State.isPlaced;
	}

	void Update () {
		if(state == State.isMovingToPlace){
			// Lerping by Time.deltaTime closes a share of the remaining gap each frame; PlaceIt
			// snaps once position and rotation are both close.
			transform.position = Vector3.Lerp(transform.position, TargetTransform.position, Time.deltaTime);
			transform.rotation = Quaternion.Slerp(transform.rotation, TargetTransform.rotation, Time.deltaTime);
			if((transform.position-TargetTransform.position).sqrMagnitude<0.001f &&
			    Quaternion.Dot(transform.rotation, TargetTransform.rotation)>0.95f){
				PlaceIt ();
			}
		}

		// W and T trigger placement and release from the keyboard.
		if(Input.GetKeyDown(KeyCode.W)){
			StartAutoPlacement();
		}
		if(Input.GetKeyDown(KeyCode.T)){
			BreakOrgan ();
		}
	}
}
