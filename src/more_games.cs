/*
 * Each frame, a left click is raycast from the object named UICamera; hitting a collider named
 * more_btn opens the store listing, falling back to a web page if the store link throws.
 */
using UnityEngine;

public class more_games : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {

		Camera uiCamera = GameObject.Find("UICamera").camera;
		RaycastHit hit;
		Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0)){
			if (Physics.Raycast (ray, out hit)) {
				if(hit.transform.name=="more_btn"){
					more_games_fun();

				}

			}
		}
	
	}

	public void more_games_fun(){
		try{
			Application.OpenURL("market://search?q=pub:JalbeRex");
		}catch{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
		}
	}
}
