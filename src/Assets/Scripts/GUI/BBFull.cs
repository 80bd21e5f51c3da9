/*
 * Keeps this object facing a camera, found by the name MainCamera when none is assigned, and each
 * frame rolls it about its forward axis by an angle growing at _RotSpeed degrees per second.
 */
using UnityEngine;

public class BBFull : MonoBehaviour {

	public Camera _Camera;
	public float _Rot;
	public float _RotSpeed;
	
	void Start () 
	{
		
		if (null == _Camera)
		{
			Camera[] all = FindObjectsOfType(typeof(Camera)) as Camera[];
			for (int i=0; i<all.Length; i++) 
			{
				// Later matches overwrite earlier ones, so the last matching camera wins.
				if(all[i].name.Equals("MainCamera"))
				{
					_Camera = all[i];
				}
			}
		}
		
		if(_Camera != null)
		{
			Quaternion addQuater = Quaternion.Euler(0,_Rot,0);
			
			this.transform.LookAt(_Camera.transform.position);
			this.transform.rotation = this.transform.rotation * addQuater;
		}
	}

	private bool animPlayed=false;

	void Update()
	{

		if (null != _Camera)
		{
			float step = Time.deltaTime;
			_Rot += step*_RotSpeed;

			Quaternion addQuater = Quaternion.Euler(0,0,_Rot);
			
			// LookAt resets the rotation each frame, so the roll comes from the running total in
			// _Rot instead of compounding.
			this.transform.LookAt(_Camera.transform.position);
			this.transform.rotation = this.transform.rotation * addQuater;
		}
	}
}
