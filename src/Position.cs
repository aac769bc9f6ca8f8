/*
 * Marks this object's position in the editor with a 0.5-radius wire sphere.
 */
using UnityEngine;

public class Position : MonoBehaviour {

	void OnDrawGizmos(){
		Gizmos.DrawWireSphere(transform.position, 0.5f);
	}
}
