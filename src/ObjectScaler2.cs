/*
 * Every frame, sets the sprite's scale and vertical local position to one of three fixed presets
 * chosen by screen width-to-height ratio.
 */
using UnityEngine;

public class ObjectScaler2 : MonoBehaviour
{
	tk2dSprite sprite;
	void Awake () {
		sprite= GetComponent<tk2dSprite>();
	}

	void Update () {
		float aspect = (float)Screen.width/(float) Screen.height;
		// 1024x768 gives 1.33 and takes this branch; exactly 1.35 fails both tests and takes the
		// last one.
		if(aspect < 1.35f)
		{
			sprite.scale = new Vector3(7.74f,7.24f,sprite.scale.z);
			transform.localPosition = new Vector3(transform.localPosition.x,-6.4f,transform.localPosition.z);
		}
		else if(aspect>1.35f && aspect <1.65f)
		{
			sprite.scale = new Vector3(6.92f,5.9f,sprite.scale.z);
			transform.localPosition = new Vector3(transform.localPosition.x,-5.9f,transform.localPosition.z);
		}
		else
		{
			// Keeps the current x scale and changes only height.
			sprite.scale = new Vector3(sprite.scale.x,5,sprite.scale.z);
			transform.localPosition = new Vector3(transform.localPosition.x,-5.24f,transform.localPosition.z);
		}
	}
}
