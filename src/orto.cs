/*
 * Holds four GameObject references and two ints that start at -1, with no behavior.
 */
using UnityEngine;

public class orto : MonoBehaviour {

	public GameObject left;
	public GameObject right;
	public GameObject top;
	public GameObject down;
	int w = -1, h = -1;

}
