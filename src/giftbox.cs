using UnityEngine;

public class giftbox : MonoBehaviour {

	public Container mycontainer;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Both methods only forward, so mycontainer must be assigned.
	/// </summary>
	public void giftbox_end()
	{
		mycontainer.giftbox ();
	}

	public void video_end()
	{
		mycontainer.videoadreward_end ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
